/*
 * Runs the gem forging window. Bag gems are shown in a six-column grid, and clicking one adds it
 * to the manager's melt list. Equipped gems are listed below the bag and open a detail window when
 * clicked. Changes in the manager arrive as messages on the "Data" channel and refresh the list,
 * the three input slots or the forging effect, but only while the window is active. Item widgets
 * are kept in per-section lists and recycled through a shared pool, so they are not destroyed and
 * rebuilt on every refresh.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using com.alriro.lib.core;
using CodeStage.AntiCheat.ObscuredTypes;

using IxdeZo.Data;
using FensaVel;
using FensaVel.UI;

namespace IxdeZo.UI
{
    public class JewelGeneratePopup : MMUIBaseWindow
    {
        //Start:Component
        GameObject btn_close;
        GameObject des_noEquip;
        Transform jewelList;
        Transform generateBg;
        GameObject label_line;
        GameObject btn_generate; 
        GameObject btn_oneKeyGenerate;       
        JewelGenerateItemUI jewelItem1;
        JewelGenerateItemUI jewelItem2;
        JewelGenerateItemUI jewelItem3;
        JewelGenerateItemUI targetJewelItem;
        UILabel label_generateTarget;
        UILabel label_price;
        public GameObject jewelItem;
        [SerializeField]
        GameObject Hecheng1;
        [SerializeField]
        GameObject Hecheng2;
        GameObject effect1;
        GameObject effect2;
        //End:Component
        int playTimes = 0;
        /// <summary>
        /// The three input slot widgets, filled in LoadContent. Each refresh shows the same gem in
        /// all three.
        /// </summary>
        List<JewelGenerateItemUI> JewelGenerateList = new List<JewelGenerateItemUI>();
        List<JewelItemUI> JewelBagsGameobjects = new List<JewelItemUI>();
        List<JewelItemUI> JewelEquipedGameobjects = new List<JewelItemUI>();
        /// <summary>
        /// Widgets taken out of both sections. RefreshDic draws from this pool before instantiating
        /// new widgets, and RefreshJewelList hides whatever is still pooled at the end.
        /// </summary>
        List<JewelItemUI> JewelPool = new List<JewelItemUI>();
        #region base api

        public void Register(string type)
        {

            // The handler stays subscribed for the object's lifetime, so EventHandler filters on
            // activeSelf to ignore messages while the window is hidden.
            MessageManager.Instance.AddListener(EventHandler, type);
        }
        public void Obsolete()
        {

        }

        public void EventHandler(string key, Hashtable hash)
        {
            if (this.gameObject.activeSelf)
            {
                if (key == "EquipJewel"|| key == "UnEquipJewel"||key == "UnloadAllJewel" || key == "UnloadOneEquipJewel"
                    || key == "UnloadOneKindJewel" || key == "JewelChange" || key=="AutoJewelLevelUp")
                {                   
                    RefreshJewelList();
                }

                // "AutoJewelLevelUp" also appears in the first check, so it refreshes both the gem
                // list and the input slots.
                if (key == "AddJewelToMeltList" || key == "ClearJewelList" || key == "AutoJewelLevelUp")
                {
                    RefreshGenerateJewels();
                }
                if (key == "JewelLevelUp")
                {
                    // A single forge plays the effect, and the delayed refresh of the input slots
                    // happens inside ShowEffect.
                    GenerateEffect();
                }                
            }
        }
        public override void OnInitialize()
        {
            base.OnInitialize();
            Register("Data");
            UIEventListener.Get(btn_close).onClick = ClosePage;  
            UIEventListener.Get(btn_generate).onClick = delegate (GameObject go) 
            {
                JewelManager.Instance.JewelLevelUp();
            };         
            UIEventListener.Get(btn_oneKeyGenerate).onClick = delegate (GameObject go) 
            {
                JewelManager.Instance.AutoJewelLevelUp();
            };
        }
        // load the UI
        public override void LoadContent()
        {
            JewelGenerateList.Clear();
            des_noEquip = MMUIHelper.FindDeepChild(this.gameObject, "des_noEquip").gameObject;
            jewelList = MMUIHelper.FindDeepChild(this.gameObject, "jewelList");
            label_line = MMUIHelper.FindDeepChild(jewelList.gameObject, "label_line").gameObject;
            btn_generate = MMUIHelper.FindDeepChild(this.gameObject, "btn_generate").gameObject;
            btn_oneKeyGenerate = MMUIHelper.FindDeepChild(this.gameObject, "btn_oneKeyGenerate").gameObject;
            btn_close = MMUIHelper.FindDeepChild(this.gameObject, "btn_close").gameObject;
            label_generateTarget = MMUIHelper.FindDeepChild<UILabel>(this.gameObject, "label_generateTarget");
            jewelItem1 = MMUIHelper.FindDeepChild<JewelGenerateItemUI>(this.gameObject, "jewelItem1");
            jewelItem2 = MMUIHelper.FindDeepChild<JewelGenerateItemUI>(this.gameObject, "jewelItem2");
            jewelItem3 = MMUIHelper.FindDeepChild<JewelGenerateItemUI>(this.gameObject, "jewelItem3");
            targetJewelItem = MMUIHelper.FindDeepChild<JewelGenerateItemUI>(this.gameObject, "targetJewelItem");
            generateBg = MMUIHelper.FindDeepChild(this.gameObject, "generateBg");
            JewelGenerateList.Add(jewelItem1);
            JewelGenerateList.Add(jewelItem2);
            JewelGenerateList.Add(jewelItem3);
            label_price = MMUIHelper.FindDeepChild<UILabel>(btn_generate, "label_cost");
        }

        public override void OnWindowOpen(Hashtable hash, MMUIWindowInfo windowInfoData)
        {            
            base.OnWindowOpen(hash, windowInfoData);
            // Empties the melt list first, so the window always opens with blank input slots
            // before the two refreshes below run.
            JewelManager.Instance.ClearJewelList();
            RefreshGenerateJewels();
            RefreshJewelList();           
            jewelList.GetComponent<UIScrollView>().ResetPosition();
            // The effects exist only after the first forge. Hiding them here keeps a finished
            // effect from showing when the window is reopened.
            if(effect1!=null&&effect2!=null)
			{
                effect1.SetActive(false);
                effect2.SetActive(false);
			}
        }
        #endregion

        #region function
        void ClosePage(GameObject btn)
        {
            MMUIManager.Instance.CloseWindow("JewelGeneratePopup");
        }
        /// <summary>
        /// Redraws the input slots from the melt list. The first entry fills all three slots, and
        /// the forge result is the entry at the next Id in AllJewelList. For example, a gem with Id
        /// 12 shows entry 13 as the target. The cost label shows the first gem's Price.
        /// </summary>
        void RefreshGenerateJewels()
        {
            List<JewelBaseInfo> list = JewelManager.Instance.MeltJewelList;
            if (list.Count == 0)
            {
                label_generateTarget.gameObject.SetActive(false);
                foreach(JewelGenerateItemUI item in JewelGenerateList)
                {
                    item.SetThisJewel(null);                    
                }
                targetJewelItem.SetThisJewel(null);
                label_price.text = "0";
                return;
            }
            else
            {
                JewelBaseInfo jewel1 = JewelManager.Instance.MeltJewelList[0];
                // Assumes that the next tier sits at Id + 1 in AllJewelList.
                JewelBaseInfo jewel2 = JewelManager.Instance.AllJewelList[jewel1.Id + 1];
                int jewelNum = JewelManager.Instance.MeltJewelList.Count;
                label_generateTarget.gameObject.SetActive(true);
                label_generateTarget.text = LocalizationHelper.FormatString("LOCAL_TEXT_CS_198", jewel2.LocalName);
                foreach (JewelGenerateItemUI item in JewelGenerateList)
                {
                    item.SetThisJewel(jewel1);
                }
                targetJewelItem.SetThisJewel(jewel2);
                label_price.text = jewel1.Price.ToString();
            }           
        }
        /// <summary>
        /// Forging feedback: effect1 plays at once, and effect2 plus the slot refresh follow 0.4
        /// seconds later.
        /// </summary>
        [Button]
        public void GenerateEffect()
        {
            // Creates the two effect objects once, under generateBg at fixed local heights. Later
            // calls reuse them.
            if(effect1==null||effect2==null)
			{
                effect1 = Instantiate(Hecheng1) as GameObject;
                effect1.transform.parent = generateBg;
                effect1.transform.localPosition = new Vector3(0, -313, 0);
                effect1.transform.localScale = Vector3.one;
                effect2 = Instantiate(Hecheng2) as GameObject;
                effect2.transform.parent = generateBg;
                effect2.transform.localPosition = new Vector3(0, -79, 0);
                effect2.transform.localScale = Vector3.one;
            }
            // Deactivating before the coroutine reactivates them makes the effect restart from the
            // beginning when forges happen in quick succession.
            effect1.SetActive(false);
            effect2.SetActive(false);
            // Each call gets a sequence number, so a coroutine can tell whether it is still the
            // latest one.
            playTimes++;
            StartCoroutine(ShowEffect(playTimes));
        }
        IEnumerator ShowEffect(int playTime)
        {
            effect1.SetActive(true);
            yield return new WaitForSeconds(0.4f);
            // Only the newest coroutine finishes. With two quick forges, playTimes becomes 2, so
            // the first coroutine (playTime 1) skips the second effect and the refresh.
            if (playTime == playTimes)
            {
                effect2.SetActive(true);
                RefreshGenerateJewels();
            }
        }
        /// <summary>
        /// Rebuilds both gem sections. It first checks whether any bag or equipped count is above
        /// zero. If none is, it shows the empty message instead of the list. Otherwise it updates
        /// the bag widgets, lays them out, moves the divider below them, and then does the same for
        /// the equipped widgets under the divider.
        /// </summary>
        public void RefreshJewelList()
        {
            bool noJewel = true;
            foreach (KeyValuePair<ObscuredInt, ObscuredInt> jewel in JewelManager.Instance.JewelsBag)
            {
                if (jewel.Value>0)
                {
                    noJewel = false;
                    break;
                }
            }
            if(noJewel)
            {
                // The equipped list is checked only when the bag has nothing, because one positive
                // count anywhere is enough to show the list.
                foreach (KeyValuePair<ObscuredInt, ObscuredInt> jewelEquiped in JewelManager.Instance.EquipedJewelList)
                {
                    if (jewelEquiped.Value>0)
                    {
                        noJewel = false;
                        break;
                    }
                }
            }

            if (noJewel)
            {
                des_noEquip.SetActive(true);
                jewelList.gameObject.SetActive(false);
                return;
            }
            else
            {
                des_noEquip.SetActive(false);
                jewelList.gameObject.SetActive(true);
            }

            Dictionary<JewelBaseInfo, int> BagJewelDic = new Dictionary<JewelBaseInfo, int>();
            foreach (KeyValuePair<ObscuredInt, ObscuredInt> jewelList in JewelManager.Instance.JewelsBag)
            {
                // Bag entries map a gem Id to a count, and the lookup turns each Id into its
                // JewelBaseInfo. Zero counts are kept here so that RefreshDic can retire their
                // widgets.
                JewelBaseInfo jewel = JewelManager.Instance.AllJewelList[jewelList.Key];
                BagJewelDic.Add(jewel, jewelList.Value);
            }
            RefreshDic(BagJewelDic, JewelBagsGameobjects);
            Vector3 JewelBagBasePos = new Vector3(-275, 260, 0);
            for (int i = 0; i < JewelBagsGameobjects.Count; i++)
            {
                // Six columns, 110 units apart, and rows 135 units apart. For example, i = 7 gives
                // column 1 and row 1, which is (-165, 125, 0).
                JewelBagsGameobjects[i].transform.localPosition = JewelBagBasePos + new Vector3((110) * (i % 6), -135 * (i / 6), 0);
                JewelBaseInfo jewel = JewelBagsGameobjects[i].thisJewelInfo;
                // jewel is declared inside the loop, so each lambda captures its own gem rather
                // than the last one.
                Action action = () =>
                {
                    JewelManager.Instance.AddJewelToMeltList(jewel);
                };
                JewelBagsGameobjects[i].SetClickDelegate(action);
                
            }
            int rowsBag = 0;
            if(JewelBagsGameobjects.Count > 0)
            {
                // Ceiling of Count / 6. For example, 7 bag items give (6 / 6) + 1 = 2 rows, and 0
                // items give 0 rows.
                rowsBag = (JewelBagsGameobjects.Count - 1) / 6 + 1;                
            }
            // With 2 rows, the divider sits at y = 280 - 270 = 10.
            label_line.transform.localPosition = new Vector3(0,280 - rowsBag * 135);

            Dictionary<JewelBaseInfo, int> EquipedDic = new Dictionary<JewelBaseInfo, int>();

            foreach (KeyValuePair<ObscuredInt, ObscuredInt> jewelList in JewelManager.Instance.EquipedJewelList)
            {
                JewelBaseInfo jewel = JewelManager.Instance.AllJewelList[jewelList.Key];
                EquipedDic.Add(jewel, jewelList.Value);
            }

            RefreshDic(EquipedDic, JewelEquipedGameobjects);

            // Equipped items start 90 units below the divider's y (190 versus 280). With 2 bag
            // rows, that is y = -80.
            Vector3 JewelBaseEqpiedPos = new Vector3(-275, 190 - rowsBag * 135, 0);
            for (int i = 0; i < JewelEquipedGameobjects.Count; i++)
            {
                JewelEquipedGameobjects[i].transform.localPosition = JewelBaseEqpiedPos + new Vector3((110) * (i % 6), -135 * (i / 6), 0);
                JewelBaseInfo jewel = JewelEquipedGameobjects[i].thisJewelInfo;
                Action action = () =>
                {
                    MMUIManager.Instance.OpenWindow("JewelDetailPopup", MMUIHelper.Hash("Type", "Other", "JewelInfo", jewel));
                };
                JewelEquipedGameobjects[i].SetClickDelegate(action);
            }

            // Hiding runs only after both sections have been processed. A widget retired from the
            // bag can be reused for the equipped section in the same pass, and hiding it earlier
            // would leave that reused widget invisible.
            for (int i = 0; i < JewelPool.Count; i++)
            {
                JewelPool[i].gameObject.SetActive(false);
            }
        }
        /// <summary>
        /// Syncs one section's widgets with a gem-to-count map, matching by gem Id rather than by
        /// object. A matching widget gets its new count and is moved to the pool if the count is
        /// zero or less. A gem with a positive count and no widget takes a pooled widget or
        /// instantiates a new one. Gems that are missing from the map keep their widgets unchanged.
        /// The list is sorted afterwards, so the caller lays widgets out in comparer order.
        /// </summary>
        private void RefreshDic(Dictionary<JewelBaseInfo, int> BagJewelDic, List<JewelItemUI> targetList)
        {
            foreach (var item in BagJewelDic)
            {
                JewelItemUI temp = targetList.Find((JewelItemUI t) => { return t.thisJewelInfo.Id == item.Key.Id; });
                if (temp != null)
                {
                    temp.SetJewelNum(item.Value);
                    if (item.Value <= 0)
                    {
                        targetList.Remove(temp);
                        JewelPool.Add(temp);
                    }
                }
                else
                {
                    if (item.Value > 0)
                    {
                        if (JewelPool.Count > 0)
                        {
                            JewelItemUI temp1 = JewelPool[0];
                            JewelPool.Remove(temp1);
                            temp1.gameObject.SetActive(true);
                            temp1.SetItemInfo(item.Key, item.Value);
                            targetList.Add(temp1);
                        }
                        else
                        {
                            
                            // New widgets are parented under the scroll content and scaled to 0.9
                            // on x and y.
                            GameObject jewelItemObj = GameObject.Instantiate(jewelItem) as GameObject;
                            jewelItemObj.transform.parent = jewelList;
                            jewelItemObj.transform.localScale = new Vector3(0.9f, 0.9f, 1);
                            jewelItemObj.GetComponent<JewelItemUI>().SetItemInfo(item.Key, item.Value);
                            // The added UIDragScrollView lets a drag that starts on an item scroll
                            // the list.
                            if (jewelItemObj.GetComponent<UIDragScrollView>() == null)
                            {
                                jewelItemObj.AddComponent<UIDragScrollView>();
                            }
                            targetList.Add(jewelItemObj.GetComponent<JewelItemUI>());
                        }
                    }

                }
            }
            targetList.Sort(new JewelItemUI.JewelComparer());
        }


        #endregion


    }
}
