/*
 * Lays out chat text that contains emoticons by splitting it into child objects: each run of plain
 * text becomes a label instance, and each emoticon becomes its own prefab. ShowEmotionLabel
 * destroys the previous pieces and calls CutAndShowEmotionLabel. That method finds the emoticon
 * matches, orders them, drops overlaps, fills the gaps with text pieces, wraps everything into
 * lines within this label's width, and gives each piece an x and y. SortAllContentPart then moves
 * the pieces into place. contentList keeps the pieces between calls, and Update hides emoticons
 * whose world y falls outside thresholds read from ChatRoomDataManager.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using IxdeZo.Data;

namespace IxdeZo.UI
{
    public class UIEmotionLabel : UILabel
    {
        string m_newEmotionText = string.Empty;

        //消息将要切分的最小段 目前的方案是最小到一个字符 
        List<ContentPartData> contentList = new List<ContentPartData>();

        /// <summary>
        /// Font size scaled by this object's x scale. It serves both as the minimum line height and
        /// as the one-character margin in the line-break test.
        /// </summary>
        private float fontTrueSize;

        /// <summary>
        /// Every text piece gets this scale. Measured widths are multiplied by the piece's x scale,
        /// so all widths are in this label's local units.
        /// </summary>
        public Vector3 DividedLabelScale = new Vector3(0.5f, 0.5f, 0.5f);

        /// <summary>
        /// TotalHeight, TotalWidth and TotalLineCount are set at the end of each layout so callers
        /// can size containers around the result.
        /// </summary>
        public int TotalHeight;

        public int TotalWidth;

        public int TotalLineCount;

        public int Yspace = 2;

        public int Xspace;    //固定Xspace为0 目前用处不大

        /// <summary>
        /// Call this after setting text. Every call creates new child objects for every piece and
        /// destroys the previous call's.
        /// </summary>
        public void ShowEmotionLabel()
        {
            m_newEmotionText = string.Empty;

            string str = text;

            fontTrueSize = fontSize * gameObject.transform.localScale.x;   // fontsize * gameobject.scale.x

            // The old pieces are separate child objects, so they must be destroyed before the list
            // is cleared or they would remain on screen.
            foreach (ContentPartData item in contentList)
            {
                Destroy(item.EmoGo);
            }
            contentList.Clear();

            CutAndShowEmotionLabel(str);

            SortAllContentPart();
        }
        
        private void CutAndShowEmotionLabel(string str)
        {
            List<EmotionBaseInfo> EmotionInfoList = MonoSingleton<LocalData>.Instance.EmotionInfoList;

            List<ContentPartData> EmotionList = new List<ContentPartData>();

            //遍历表情包中每个表情，找出所有在字符串里出现的情况
            foreach (EmotionBaseInfo item in EmotionInfoList)
            {
                // Each emoticon is searched on its own. s is cut past each match, and sum holds
                // how many characters were cut. For "ab:)c:)" and ":)", the first match gives 2..3
                // with sum becoming 4 and s becoming "c:)"; the next match is at 1 in s, giving
                // 5..6.
                string s = str;
                int sum = 0;
                while (s.IndexOf(item.EmoText) != -1)
                {
                    //属于EmotionList这个集合的都是表情部分
                    ContentPartData part = new ContentPartData();

                    part.BaseInfo = item;

                    // A prefab is created for every match, including matches later dropped as
                    // overlaps; those are destroyed in the merge loop.
                    part.EmoGo = (GameObject)Instantiate(GetEmoPrefeb(item.PrefebName));
                    part.EmoGo.transform.parent = gameObject.transform;
                    part.EmoGo.transform.localScale = new Vector3(1, 1, 1);
                    part.Start_Index = s.IndexOf(item.EmoText) + sum;
                    part.End_Index = s.IndexOf(item.EmoText) + item.EmoText.Length - 1 + sum;

                    EmotionList.Add(part);

                    sum += s.IndexOf(item.EmoText) + item.EmoText.Length;
                    s = s.Substring(s.IndexOf(item.EmoText) + item.EmoText.Length);
                }
            }

            //表情包EmotionList  按照Start_Index 排序，下面的while取出Start_Index最小的一个，按照排序存入List
            List<ContentPartData> SortedEmotionInfoList = new List<ContentPartData>();
            // Selection sort by Start_Index. Ties prefer the longer emoticon.
            while (EmotionList.Count > 0)
            {
                ContentPartData temp_ContentPart = EmotionList[0];
                foreach (ContentPartData item in EmotionList)
                {
                    if (item.Start_Index < temp_ContentPart.Start_Index ||
                        (item.Start_Index == temp_ContentPart.Start_Index && item.End_Index > temp_ContentPart.End_Index))
                    {
                        temp_ContentPart = item;
                    }
                }
                SortedEmotionInfoList.Add(temp_ContentPart);
                EmotionList.Remove(temp_ContentPart);
            }

            List<ContentPartData> mergeList = new List<ContentPartData>();
            int PreMergeIndex = 0;
            for (int i = 0; i < SortedEmotionInfoList.Count; i++)
            {
                // A match that starts inside the last kept one is discarded along with its object.
                // For example, if ":-)" is kept at 2..4, PreMergeIndex becomes 5, and a "-)" match
                // at 3 is dropped.
                if (SortedEmotionInfoList[i].Start_Index < PreMergeIndex)
                {
                    Destroy(SortedEmotionInfoList[i].EmoGo);
                    continue;
                }
                // Characters between the previous kept emoticon and this one become a text piece
                // covering exactly that range.
                if (SortedEmotionInfoList[i].Start_Index > PreMergeIndex)
                {
                    //表情与表情之间得文本
                    string labelText = str.Substring(PreMergeIndex, SortedEmotionInfoList[i].Start_Index - PreMergeIndex);

                    ContentPartData labelCont = new ContentPartData();

                    labelCont.BaseInfo = null;

                    labelCont.Start_Index = PreMergeIndex;
                    labelCont.End_Index = SortedEmotionInfoList[i].Start_Index - 1;

                    labelCont.EmoGo = (GameObject)Instantiate(GetEmoPrefeb("text"));
                    labelCont.EmoGo.GetComponent<UILabel>().text = labelText;
                    labelCont.EmoGo.transform.parent = gameObject.transform;
                    labelCont.EmoGo.transform.localScale = DividedLabelScale;

                    mergeList.Add(labelCont);
                }
                mergeList.Add(SortedEmotionInfoList[i]);

                PreMergeIndex = SortedEmotionInfoList[i].End_Index + 1;
            }

            // A trailing text piece is always added. When the text ends with an emoticon, its
            // range is empty (End_Index = Start_Index - 1) and its text is "".
            ContentPartData endLabel = new ContentPartData();
            endLabel.BaseInfo = null;

            endLabel.Start_Index = PreMergeIndex;
            endLabel.End_Index = str.Length - 1;

            endLabel.EmoGo = (GameObject)Instantiate(GetEmoPrefeb("text"));
            endLabel.EmoGo.GetComponent<UILabel>().text = str.Substring(PreMergeIndex);
            endLabel.EmoGo.transform.parent = gameObject.transform;
            endLabel.EmoGo.transform.localScale = DividedLabelScale;


            mergeList.Add(endLabel);

            // RemainWidth is the width already used on the current line, and curRowNumber is that
            // line's index; both change as pieces are placed left to right.
            int totalLineWidth = width;
            int curRowNumber = 0;
            float RemainWidth = 0;

            for (int i = 0; i < mergeList.Count; i++)
            {
                if (mergeList[i].BaseInfo == null)
                {
                    string str_Text = str.Substring(mergeList[i].Start_Index, mergeList[i].End_Index - mergeList[i].Start_Index + 1);

                    mergeList[i].EmoGo.GetComponent<UILabel>().text = str_Text;

                    // NGUIText is shared static state, so each measurement first loads this
                    // piece's label settings with UpdateNGUIText and then calls Update.
                    mergeList[i].EmoGo.GetComponent<UILabel>().UpdateNGUIText();
                    NGUIText.regionWidth++;
                    NGUIText.Update();

                    Vector2 printedSize = NGUIText.CalculatePrintedSize(str_Text) * mergeList[i].EmoGo.transform.localScale.x;
                    // A text piece that fits in the rest of the line is placed whole at the
                    // current x.
                    if (printedSize.x <= totalLineWidth - RemainWidth)
                    {
                        mergeList[i].Pos.x = RemainWidth;
                        mergeList[i].Line_Index = curRowNumber;
                        RemainWidth += printedSize.x + Xspace;
                        // Placing a piece can push the used width past the line (for example
                        // through Xspace), and that starts a new line.
                        if (RemainWidth > totalLineWidth)
                        {
                            RemainWidth = 0;
                            curRowNumber++;
                        }
                        contentList.Add(mergeList[i]);
                        mergeList[i].EmoGo.GetComponent<UILabel>().text = str_Text;
                        continue;
                    }
                    else
                    {
                        string lastStr = str_Text;
                        int lastStrBeginIndex = mergeList[i].Start_Index;
                        // The text does not fit. Find the first prefix that fits the remaining
                        // space but leaves less than one font size spare, then emit it to finish
                        // this line. With 100 left and fontTrueSize 20, prefix widths 30, 60 and
                        // 85 split after the third character, because 85 < 100 and 105 > 100.
                        for (int j = mergeList[i].Start_Index; j <= mergeList[i].End_Index; j++)
                        {
                            string temp = str.Substring(mergeList[i].Start_Index, j - mergeList[i].Start_Index + 1);
                            mergeList[i].EmoGo.GetComponent<UILabel>().UpdateNGUIText();
                            NGUIText.fontSize = mergeList[i].EmoGo.GetComponent<UILabel>().fontSize;
                            NGUIText.Update();
                            if ((NGUIText.CalculatePrintedSize(temp) * mergeList[i].EmoGo.transform.localScale.x).x < totalLineWidth - RemainWidth)
                            {
                                if ((NGUIText.CalculatePrintedSize(temp) * mergeList[i].EmoGo.transform.localScale.x).x + fontTrueSize > totalLineWidth - RemainWidth)
                                {
                                    ContentPartData tempCP = new ContentPartData();
                                    tempCP.BaseInfo = null;
                                    tempCP.EmoGo = (GameObject)Instantiate(GetEmoPrefeb("text"));
                                    tempCP.EmoGo.GetComponent<UILabel>().text = temp;
                                    tempCP.EmoGo.transform.parent = gameObject.transform;
                                    tempCP.EmoGo.transform.localScale = DividedLabelScale;

                                    tempCP.Pos.x = RemainWidth;
                                    tempCP.Line_Index = curRowNumber;
                                    tempCP.Start_Index = mergeList[i].Start_Index;
                                    tempCP.End_Index = j;

                                    contentList.Add(tempCP);

                                    RemainWidth = 0;
                                    curRowNumber++;

                                    lastStr = str.Substring(j + 1, mergeList[i].End_Index - j);
                                    lastStrBeginIndex = j + 1;
                                    break;
                                }
                            }
                        }
                        
                        // Nonzero here means no split happened above, so the rest of the text
                        // moves to a fresh line at x 0.
                        if (RemainWidth != 0)
                        {
                            RemainWidth = 0;
                            curRowNumber++;
                        }
                        mergeList[i].EmoGo.GetComponent<UILabel>().UpdateNGUIText();
                        NGUIText.fontSize = mergeList[i].EmoGo.GetComponent<UILabel>().fontSize;
                        NGUIText.Update();
                        // While the remaining text is wider than a whole line, emit full-line
                        // prefixes. The longest prefix that fits is found where adding one more
                        // character no longer fits; k stops before End_Index so temp2 stays inside
                        // this piece.
                        while ((NGUIText.CalculatePrintedSize(lastStr) * mergeList[i].EmoGo.transform.localScale.x).x > totalLineWidth)
                        {
                            for (int k = lastStrBeginIndex; k < mergeList[i].End_Index; k++)
                            {
                                string temp = str.Substring(lastStrBeginIndex, k - lastStrBeginIndex + 1);
                                string temp2 = str.Substring(lastStrBeginIndex, k - lastStrBeginIndex + 2);
                                if ((NGUIText.CalculatePrintedSize(temp) * mergeList[i].EmoGo.transform.localScale.x).x <= totalLineWidth)
                                {
                                    if ((NGUIText.CalculatePrintedSize(temp2) * mergeList[i].EmoGo.transform.localScale.x).x > totalLineWidth)
                                    {
                                        ContentPartData tempCP = new ContentPartData();
                                        tempCP.BaseInfo = null;
                                        tempCP.EmoGo = (GameObject)Instantiate(GetEmoPrefeb("text"));
                                        tempCP.EmoGo.GetComponent<UILabel>().text = temp;
                                        tempCP.EmoGo.transform.parent = gameObject.transform;
                                        tempCP.EmoGo.transform.localScale = DividedLabelScale;

                                        tempCP.Pos.x = 0;
                                        tempCP.Line_Index = curRowNumber;
                                        tempCP.Start_Index = lastStrBeginIndex;
                                        tempCP.End_Index = k;

                                        contentList.Add(tempCP);

                                        RemainWidth = 0;
                                        curRowNumber++;

                                        lastStr = str.Substring(k + 1, mergeList[i].End_Index - k);
                                        lastStrBeginIndex = k + 1;
                                        break;
                                    }
                                }
                            }
                            mergeList[i].EmoGo.GetComponent<UILabel>().UpdateNGUIText();
                            NGUIText.fontSize = mergeList[i].EmoGo.GetComponent<UILabel>().fontSize;
                            NGUIText.Update();


                        }
                        // Whatever text is left goes at the start of the current line, and its
                        // width becomes the line's used width.
                        ContentPartData cp = new ContentPartData();
                        cp.BaseInfo = null;
                        cp.EmoGo = (GameObject)Instantiate(GetEmoPrefeb("text"));
                        cp.EmoGo.GetComponent<UILabel>().text = lastStr;
                        cp.EmoGo.transform.parent = gameObject.transform;
                        cp.EmoGo.transform.localScale = DividedLabelScale;

                        cp.Pos.x = 0;
                        mergeList[i].EmoGo.GetComponent<UILabel>().UpdateNGUIText();
                        NGUIText.fontSize = mergeList[i].EmoGo.GetComponent<UILabel>().fontSize;
                        NGUIText.Update();
                        float lastPrintedSizeX = (NGUIText.CalculatePrintedSize(lastStr) * mergeList[i].EmoGo.transform.localScale.x).x;

                        cp.Line_Index = curRowNumber;
                        cp.Start_Index = lastStrBeginIndex;
                        cp.End_Index = mergeList[i].End_Index;

                        contentList.Add(cp);

                        RemainWidth = lastPrintedSizeX + Xspace;

                        if (RemainWidth > totalLineWidth)
                        {
                            RemainWidth = 0;
                            curRowNumber++;
                        }
                        // The unsplit piece is replaced by the pieces above, so its object is
                        // destroyed and it is never added to contentList.
                        Destroy(mergeList[i].EmoGo);
                    }
                    
                }
                else
                {
                    // Emoticons use their configured Width instead of a measured one. Pos.x is the
                    // emoticon's centre, using integer division: a Width of 25 adds 12.
                    int WidthCount = mergeList[i].BaseInfo.Width;
                    if (WidthCount <= totalLineWidth - RemainWidth)
                    {
                        mergeList[i].Pos.x = RemainWidth + WidthCount / 2;
                        mergeList[i].Line_Index = curRowNumber;

                        RemainWidth += WidthCount + Xspace;
                        if (RemainWidth > totalLineWidth)
                        {
                            RemainWidth = 0;
                            curRowNumber++;
                        }
                    }
                    else
                    {
                        // If the emoticon does not fit, it starts the next line, centred at half
                        // its width, and that line's used width becomes its full width.
                        mergeList[i].Pos.x = WidthCount / 2;
                        curRowNumber++;
                        mergeList[i].Line_Index = curRowNumber;
                        RemainWidth = WidthCount + Xspace;
                    }
                    contentList.Add(mergeList[i]);
                }
            }

            float totalMinusHeight = 0;
            for (int i = 0; i <= curRowNumber; i++)
            {
                float curHeight = fontTrueSize;
                foreach (ContentPartData item in contentList)
                {
                    if (item.Line_Index == i)
                    {
                        if (item.BaseInfo != null)
                        {
                            if (item.BaseInfo.Height > curHeight)
                            {
                                curHeight = item.BaseInfo.Height;
                            }
                        }
                    }
                }
                curHeight += Yspace;
                totalMinusHeight -= curHeight;
                foreach (ContentPartData item in contentList)
                {
                    if (item.Line_Index == i)
                    {
                        item.Pos.y = totalMinusHeight;
                    }
                }
            }
            // For a single line, the used width is reported, including any trailing Xspace; with
            // several lines, the full label width is reported.
            TotalLineCount = curRowNumber + 1;
            TotalHeight =(int)-totalMinusHeight;
            if (TotalLineCount > 1)
            {
                TotalWidth = width;
            }
            else
            {
                TotalWidth = (int)RemainWidth;
            }          
        }



        /// <summary>
        /// Applies the computed positions. It only has an effect after CutAndShowEmotionLabel has
        /// filled contentList.
        /// </summary>
        private void SortAllContentPart()
        {
            foreach (ContentPartData item in contentList)
            {
                item.EmoGo.transform.localPosition = item.Pos;
            }

        }




        void Update()
        {
            CheckEmotionCut();
        }

        /// <summary>
        /// Runs every frame from Update. Only emoticon pieces are toggled; text pieces stay active.
        /// A y exactly equal to either threshold counts as outside and is hidden.
        /// </summary>
        public void CheckEmotionCut()
        {
            foreach (ContentPartData item in contentList)
            {
                if (item.BaseInfo != null)
                {
                    if (item.EmoGo.transform.position.y <= Singleton<ChatRoomDataManager>.Instance.EmotionBottomThreshold ||
                        item.EmoGo.transform.position.y >= Singleton<ChatRoomDataManager>.Instance.EmotionTopThreshold)
                    {
                        item.EmoGo.SetActive(false);
                    }
                    else
                    {
                        item.EmoGo.SetActive(true);
                    }
                }
            }
        }

        /// <summary>
        /// The name "text" maps to the "labelPrefeb" entry, which is used for every text piece; any
        /// other name is looked up as given.
        /// </summary>
        public GameObject GetEmoPrefeb(string name)
        {
            if (name == "text")
            {
                return Singleton<ChatRoomDataManager>.Instance.GetEmotion("labelPrefeb");
            }
            return Singleton<ChatRoomDataManager>.Instance.GetEmotion(name);
        }
    }
}
