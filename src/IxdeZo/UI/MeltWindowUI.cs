/*
 * Runs the blacksmith window, which has two pages: one melts bag equipment into melt points and
 * one forges from three offered items. Opening the window picks a page from the hash and remembers
 * which window to return to. It then lays out up to six bag items to melt, updates the melt-point,
 * build-time and reroll-price labels, and loads the three stored offers into the MakeEquipItemUI
 * slots. The melt grid and meltEquipList are always rebuilt together, so melting acts on exactly
 * what is shown. While visible, the window listens to "Data" events: "Melt" redraws the labels and
 * "ChangeEquip" rebuilds the grid.
 */
using UnityEngine;
using System.Collections;
using FensaVel.UI;
using IxdeZo.Data;
using System.Collections.Generic;
using System;

namespace IxdeZo.UI
{
    public class MeltWindowUI : MMUIBaseWindow
    {
        GameObject btn_meltPage;
        GameObject btn_makePage;
        GameObject page_melt;
        GameObject page_make;
        GameObject btn_startMelt;
        GameObject btn_back;
        UILabel label_meltValue;

        GameObject des_noMeltEquip;
        Transform equipList;

        MakeEquipItemUI makeEquipItem1;
        MakeEquipItemUI makeEquipItem2;
        MakeEquipItemUI makeEquipItem3;
        GameObject btn_refreshEquipToMake;

        UILabel label_refreshPrice;
        UILabel label_buildLeftTime;

        [SerializeField]
        private GameObject equipPrefab;

        /// <summary>
        /// Grid of six local positions, three per row. Bag items are placed by their index: 0 to 2
        /// on the top row at y 69, and 3 to 5 on the row below at y -81.
        /// </summary>
        Vector3[] meltEquipPos = new Vector3[6]
        {
            new Vector3(-166,69,0),
            new Vector3(0,69,0),
            new Vector3(166,69,0),
            new Vector3(-166,-81,0),
            new Vector3(0,-81,0),
            new Vector3(166,-81,0)
        };

        /// <summary>
        /// The items currently in the grid, which the melt button melts; CreateEquipToMelt keeps
        /// this list in step with the grid.
        /// </summary>
        private List<EquipInfo> meltEquipList = new List<EquipInfo>();

        /// <summary>
        /// Name of the open page, "Melt" or "Make". It survives between openings, so SelectPage
        /// skips work for a page that is already selected.
        /// </summary>
        private string curPage;

        /// <summary>
        /// Where the back button returns: "Bag" goes to BagWindow and any other value goes to
        /// CastleWindow.
        /// </summary>
        private string fromWindowKey;

        public void Register(string type)
        {
            // The handler receives every message cast on this type; OnInitialize registers it for
            // "Data".
            Singleton<MessageManager>.Instance.AddListener(this.EventHandler, type);
        }

        public void Obsolete()
        {

        }

        public void EventHandler(string key, Hashtable hash)
        {
            // A hidden window ignores events; its grid and labels are rebuilt on the next open.
            if (this.gameObject.activeSelf)
            {
                if (key == "Melt")
                {
                    RefreshWindowUI();
                }

                if (key == "ChangeEquip")
                {
                    CreateEquipToMelt();
                }
            }
        }

        public override void LoadContent()
        {
            base.LoadContent();

            page_melt = gameObject.FindDeepChild("meltPage").gameObject;
            page_make = gameObject.FindDeepChild("makePage").gameObject;

            btn_startMelt = page_melt.FindDeepChild("btn_startMelt").gameObject;

            GameObject topButton = gameObject.FindDeepChild("topButton").gameObject;
            btn_makePage = topButton.FindDeepChild("btn_make").gameObject;
            btn_meltPage = topButton.FindDeepChild("btn_melt").gameObject;

            GameObject bottomButton = gameObject.FindDeepChild("bottomButton").gameObject;
            btn_back = bottomButton.FindDeepChild("btn_back").gameObject;

            label_meltValue = bottomButton.FindDeepChild<UILabel>("valueLabel");

            equipList = gameObject.FindDeepChild("equipList");
            des_noMeltEquip = page_melt.FindDeepChild("des_noEquip").gameObject;

            makeEquipItem1 = page_make.FindDeepChild<MakeEquipItemUI>("makeEquip1");
            makeEquipItem2 = page_make.FindDeepChild<MakeEquipItemUI>("makeEquip2");
            makeEquipItem3 = page_make.FindDeepChild<MakeEquipItemUI>("makeEquip3");

            btn_refreshEquipToMake = page_make.FindDeepChild("btn_refresh").gameObject;

            label_refreshPrice = btn_refreshEquipToMake.FindDeepChild<UILabel>("valueLabel");
            label_buildLeftTime = gameObject.FindDeepChild<UILabel>("label_buildLeftTime");
        }

        public override void OnInitialize()
        {
            base.OnInitialize();

            UIEventListener.Get(btn_makePage).onClick = SelectPage;
            UIEventListener.Get(btn_meltPage).onClick = SelectPage;

            UIEventListener.Get(btn_refreshEquipToMake).onClick = RefreshMakeEquipList;

            UIEventListener.Get(btn_startMelt).onClick = MeltTheseEquip;

            UIEventListener.Get(btn_back).onClick = BackToLastWindow;

            // Hooks EventHandler to "Data" events. The "BuildAEquip" event cast by MakeEquipItemUI
            // also arrives here but matches neither key.
            Register("Data");
        }

        public override void OnWindowOpen(Hashtable hash, MMUIWindowInfo windowInfoData)
        {
            base.OnWindowOpen(hash, windowInfoData);
            // A "SelectPage" value other than "Melt" or "Make" switches nothing, leaving the last
            // page selected.
            if (hash.ContainsKey("SelectPage"))
            {
                var selectPage = hash["SelectPage"] as string ;
                if (selectPage == "Melt")
                {
                    SelectPage(btn_meltPage);
                }
                else if (selectPage == "Make")
                {
                    SelectPage(btn_makePage);
                }
            }
            else
            {
                // Without a page request, the melt page opens.
                SelectPage(btn_meltPage);
            }

            if (hash.ContainsKey("From"))
            {
                fromWindowKey = hash["From"] as string;
            }
            else
            {
                fromWindowKey = "Bag";
            }

            // The grid is rebuilt explicitly because SelectPage returns early when the page is
            // already current, which would leave an old grid on screen.
            CreateEquipToMelt();
            RefreshWindowUI();

            // Also runs on every open for the same reason, so the make page shows the stored
            // offers even if it was already selected.
            SetMakePageData();
        }

        public override void OnDestroy()
        {
            Singleton<MessageManager>.Instance.RemoveListener(this.EventHandler, "Data");
        }

        private void RefreshWindowUI()
        {
            label_meltValue.text = User.Me.CurHero.MeltValue.ToString();

            // The bracket codes are NGUI colour tags: the number of builds left appears in colour,
            // and [-] restores the previous colour.
            label_buildLeftTime.text = LocalizationHelper.FormatString("LOCAL_TEXT_CS_77", "[52DBFDFF]" + Singleton<DailyDataManager>.Instance.LeftBuildTime + "[-]");

            #region 锻造刷新消耗
            // The price depends on how many rerolls have been used today, counted in
            // BuildTime_Num, which RefreshMakeEquipList raises.
            int refreshPrice = Singleton<CommonData>.Instance.GetTimesDiamondPrice(PurchaseTimesType.Build, Singleton<DailyDataManager>.Instance.BuildTime_Num);

            // A price of zero or less shows a localized text instead of a number.
            if (refreshPrice <= 0)
            {
                label_refreshPrice.text = LocalizationHelper.FormatString("LOCAL_CS_TEXT_OLD_108");
            }
            else
            {
                label_refreshPrice.text = refreshPrice.ToString();
            }

            #endregion
        }

        private void SelectPage(GameObject button)
        {
            // Any button other than the melt button is treated as the make button.
            if (button == btn_meltPage)
            {
                // Clicking the current page again does nothing, so the grid or offers are not
                // rebuilt.
                if (curPage == "Melt")
                {
                    return;
                }
                curPage = "Melt";

                SetButtonState(btn_meltPage, true);
                SetButtonState(btn_makePage, false);
                page_melt.SetActive(true);
                page_make.SetActive(false);

                CreateEquipToMelt();
            }
            else
            {
                if (curPage == "Make")
                {
                    return;
                }
                curPage = "Make";

                SetButtonState(btn_meltPage, false);
                SetButtonState(btn_makePage, true);
                page_melt.SetActive(false);
                page_make.SetActive(true);

                SetMakePageData();
            }
        }

        private void CreateEquipToMelt()
        {
            meltEquipList.Clear();

            MMUIHelper.DestroyAllChildren(equipList);

            // At most six items fit the grid: with 9 bag items count is 6, with 4 it is 4, and
            // with none the empty-bag note shows.
            int count = Mathf.Min(6, User.Me.CurHero.BagEquipList.Count);

            if (count == 0)
            {
                des_noMeltEquip.SetActive(true);
            }
            else
            {
                des_noMeltEquip.SetActive(false);

                // Sorts the hero's bag list itself, not a copy, using EquipPointComparer. The
                // first count items after the sort are the ones shown and melted.
                User.Me.CurHero.BagEquipList.Sort(new EquipPointComparer());

                for (int i = 0; i < count; i++)
                {
                    CreateEquipToPosition(User.Me.CurHero.BagEquipList[i], i);
                    meltEquipList.Add(User.Me.CurHero.BagEquipList[i]);
                }
            }
        }

        private void CreateEquipToPosition(EquipInfo equipInfo, int posId)
        {
            GameObject go = Instantiate(equipPrefab) as GameObject;

            go.transform.SetParent(equipList);
            go.transform.localScale = Vector3.one;
            go.transform.localRotation = Quaternion.identity;
            // posId must be 0 to 5 to pick a grid slot; CreateEquipToMelt never passes more than
            // 5.
            go.transform.localPosition = meltEquipPos[posId];
            go.GetComponent<EquipItemUI>().SetEquipItemInfo(equipInfo);
            go.GetComponent<EquipItemUI>().SetDepth(20);
        }

        private void MeltTheseEquip(GameObject button)
        {
            // With an empty grid, only a message is shown.
            if (meltEquipList.Count == 0)
            {
                MessageHelper.ShowShortMessage(new string[1] { LocalizationHelper.FormatString("LOCAL_TEXT_CS_500") });
                return;
            }

            // If any shown item is still marked new, the player must confirm before melting.
            bool hasNewEquip = false;
            foreach (var equip in meltEquipList)
            {
                if (equip.IsNew)
                {
                    hasNewEquip = true;
                    break;
                }
            }

            Action yesAct = () =>
            {
                // The returned list supplies the item names for the message lines, while the total
                // shown comes from GetTotalMeltValue over meltEquipList.
                List<EquipInfo> list = Singleton<EquipManager>.Instance.MeltSomeEquip(meltEquipList);

                int mw = Singleton<EquipManager>.Instance.GetTotalMeltValue(meltEquipList);

                List<string> msgList = new List<string>();

                foreach (var meltEquip in list)
                {
                    msgList.Add(LocalizationHelper.FormatString("LOCAL_CS_TEXT_OLD_44") + " " + meltEquip.LocalName);
                }

                // The summary line comes after one line per melted item. It is wrapped in an NGUI
                // colour tag and ends with " x" followed by the total.
                string subMsg = MMUIHelper.BuildString("[FCBF1CFF]", LocalizationHelper.FormatString("LOCAL_CS_TEXT_OLD_44"), " ", LocalizationHelper.FormatString("LOCAL_CS_TEXT_OLD_45"), " x", mw, "[-]");

                msgList.Add(subMsg);
                Singleton<MMUIManager>.Instance.OpenWindow("ShortPopUpWindow", MMUIHelper.Hash("MessageList", msgList));

                // Rebuilds the grid and meltEquipList from the bag as it stands after melting.
                CreateEquipToMelt();
            };

            if (hasNewEquip)
            {
                // Declining opens HeroDetailWindow instead of melting.
                Action noAct = () => { Singleton<MMUIManager>.Instance.OpenWindow("HeroDetailWindow"); };
                MessageHelper.ShowNormalMessage(LocalizationHelper.FormatString("LOCAL_TEXT_CS_501"), noAct, yesAct);
            }
            else
            {
                yesAct();
            }
        }

        public void SetMakePageData()
        {
            // Offers are read from indices 1 to 3 of the hero's MakeEquipList and
            // MakeEquipMeltCost, matching the slot ids each item passes to CreateEquipToMake. A
            // null stored offer makes SetEquipToMake create a new one.
            makeEquipItem1.SetEquipToMake(new MakeEquipInfo(User.Me.CurHero.MakeEquipList[1], User.Me.CurHero.MakeEquipMeltCost[1], 500), 1);
            makeEquipItem2.SetEquipToMake(new MakeEquipInfo(User.Me.CurHero.MakeEquipList[2], User.Me.CurHero.MakeEquipMeltCost[2], 500), 2);
            makeEquipItem3.SetEquipToMake(new MakeEquipInfo(User.Me.CurHero.MakeEquipList[3], User.Me.CurHero.MakeEquipMeltCost[3], 500), 3);
        }

        private void RefreshMakeEquipList(GameObject button)
        {
            // Rerolls only when IsRefreshTimeAvailable allows another Build refresh today;
            // otherwise the click does nothing.
            if (Singleton<DailyDataManager>.Instance.IsRefreshTimeAvailable(PurchaseTimesType.Build))
            {
                makeEquipItem1.SetEquipToMake(Singleton<EquipManager>.Instance.CreateEquipToMake(1), 1);
                makeEquipItem2.SetEquipToMake(Singleton<EquipManager>.Instance.CreateEquipToMake(2), 2);
                makeEquipItem3.SetEquipToMake(Singleton<EquipManager>.Instance.CreateEquipToMake(3), 3);
                // The reroll is counted before RefreshWindowUI runs, so the price label then shows
                // the cost of the next reroll.
                Singleton<DailyDataManager>.Instance.BuildTime_Num += 1;

                RefreshWindowUI();
            }
        }

        private void BackToLastWindow(GameObject button)
        {
            // The window hides itself before opening the window it came from.
            gameObject.SetActive(false);

            if (fromWindowKey == "Bag")
            {
                Singleton<MMUIManager>.Instance.OpenWindow("BagWindow");
            }
            else
            {
                Singleton<MMUIManager>.Instance.OpenWindow("CastleWindow");
            }
        }

        private void SetButtonState(GameObject button, bool isSelect)
        {
            if (isSelect)
            {
                // The selected tab uses the beibao_button_1 sprite and a white label. normalSprite
                // is set too, so NGUI's button states keep that sprite.
                button.GetComponent<UISprite>().spriteName = "beibao_button_1";
                button.GetComponent<UIButton>().normalSprite = "beibao_button_1";
                button.transform.FindChild("Label").GetComponent<UILabel>().color = Color.white;
            }
            else
            {
                button.GetComponent<UISprite>().spriteName = "beibao_button_2";
                button.GetComponent<UIButton>().normalSprite = "beibao_button_2";
                // Unselected tabs use beibao_button_2 and a label colour of RGB 134, 158, 202 out
                // of 255.
                button.transform.FindChild("Label").GetComponent<UILabel>().color = new Color(134f / 255f, 158f / 255f, 202f / 255f);
            }
        }
    }
}
