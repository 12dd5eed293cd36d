/*
 * Drives a two-page guild window: one page lists guilds the player can apply to, and the other
 * collects the settings for founding a new guild. LoadContent resolves the child widgets by name,
 * and OnInitialize attaches click handlers to those objects and subscribes EventHandler to "Data"
 * messages, so the widget fields must be filled before the handlers are wired. OnWindowOpen shows
 * the creation cost and asks GuildDataManager for the joinable list; the rows are drawn only when
 * a "RefreshGuildList" message reaches EventHandler, which rebuilds them from CurShowDataList. The
 * badge picked in a separate popup arrives as a "ChooseAnGuildIcon" message and is kept in
 * curBadgeID, alongside curEntryMode, until creation is confirmed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using FensaVel.UI;
using UnityEngine;
using IxdeZo.Data;

namespace IxdeZo.UI
{
    public class GuildCreateJoinWindowUI : MMUIBaseWindow
    {
        /// <summary>
        /// Row prefab cloned once per guild entry in GuildScrollRefresh; each clone must carry a
        /// GuildInfoShowBarUI component, since the refresh calls it directly.
        /// </summary>
        public GameObject GuildInfoShowPrefeb;
        /// <summary>
        /// Badge number sent with a creation request; it starts at 1 and changes only when a
        /// "ChooseAnGuildIcon" message carries one of the eight sprite names handled in
        /// EventHandler.
        /// </summary>
        private int curBadgeID = 1;

        //UI对象定义
        private UISprite CreateGuildBadge;
        private GameObject btn_join;
        private GameObject btn_create;
        private UIInput searchInput;
        private GameObject btn_search;
        private GameObject btn_back;
        private GameObject btn_refresh;
        private GameObject btn_chooseBadge;
        private UIInput guildNameInput;
        private UIInput guildDesInput;
        private UIInput guildPowerNeedInput;
        private GameObject btn_acceptAll;
        private GameObject btn_acceptNone;
        private GameObject btn_needPower;
        private GameObject btn_createGuild;
        private GameObject guildScroll;
        private GameObject joinPage;
        private GameObject createPage;
        private UILabel diamondNeed;
        /// <summary>
        /// Join rule chosen through the three option toggles; until one of them is clicked it holds
        /// the enum's default value.
        /// </summary>
        private TermsOfEntry curEntryMode;

        //申请公会Cell实例列表
        public List<GameObject> ShowBarList;

        private static Dictionary<string, int> cin;

        public override void OnInitialize()
        {
            base.OnInitialize();
            // 事件监听器添加
            Register("Data");

            UIEventListener.Get(this.btn_back).onClick = this.OnBackButtonClick;
            UIEventListener.Get(this.btn_join).onClick = this.ChangeToJoinPart;
            UIEventListener.Get(this.btn_create).onClick = this.ChangeToCreatePart;
            UIEventListener.Get(this.btn_search).onClick = this.OnSearchGuildBtnClick;
            UIEventListener.Get(this.btn_refresh).onClick = this.OnRefreshGuildBtnClick;
            UIEventListener.Get(this.btn_chooseBadge).onClick = this.OnChooseBadgeBtnClick;
            UIEventListener.Get(this.btn_acceptAll).onClick = this.SetToggleA;
            UIEventListener.Get(this.btn_acceptNone).onClick = this.SetToggleB;
            UIEventListener.Get(this.btn_needPower).onClick = this.SetToggleC;
            UIEventListener.Get(this.btn_createGuild).onClick = this.OnCreateGuildBtnClick;
        }

        public override void OnWindowOpen(Hashtable hash, MMUIWindowInfo windowInfoData)
        {
            base.OnWindowOpen(hash, windowInfoData);
            // Fallback cost of 1000 is shown when no setting has ValueDescribe "CreateGuildCost";
            // if several match, the last one in the list wins.
            float neededDiamond = 1000;
            foreach (GuildCommonSetting temp in MonoSingleton<LocalData>.Instance.GuildCommonSettingList)
                if (temp.ValueDescribe == "CreateGuildCost")
                {
                    neededDiamond = temp.CostValue;
                }
            diamondNeed.text = neededDiamond.ToString();
            // Only requests the data; the visible rows are built later, when a "RefreshGuildList"
            // message arrives.
            Singleton<GuildDataManager>.Instance.RefreshJoinGuildList();
        }

        //组件获取
        public override void LoadContent()
        {
            // Widgets are looked up by name anywhere under the window, and several names differ
            // from their fields: btn_refresh is "ChangeBtn", and the three join options are
            // "option1" to "option3".
            CreateGuildBadge =
                MMUIHelper.FindDeepChild(this.gameObject, "badgeIcon").gameObject.GetComponent<UISprite>();
            btn_join = MMUIHelper.FindDeepChild(this.gameObject, "btn_join").gameObject;
            btn_create = MMUIHelper.FindDeepChild(this.gameObject, "btn_create").gameObject;
            searchInput = MMUIHelper.FindDeepChild(this.gameObject, "SearchGuild").gameObject.GetComponent<UIInput>();
            btn_search = MMUIHelper.FindDeepChild(this.gameObject, "btn_search").gameObject;
            btn_back = MMUIHelper.FindDeepChild(this.gameObject, "btn_back").gameObject;
            btn_refresh = MMUIHelper.FindDeepChild(this.gameObject, "ChangeBtn").gameObject;
            btn_chooseBadge = MMUIHelper.FindDeepChild(this.gameObject, "btn_chooseBadge").gameObject;
            guildNameInput = MMUIHelper.FindDeepChild(this.gameObject, "inputName").gameObject.GetComponent<UIInput>();
            guildDesInput = MMUIHelper.FindDeepChild(this.gameObject, "inputDes").gameObject.GetComponent<UIInput>();
            guildPowerNeedInput =
                MMUIHelper.FindDeepChild(this.gameObject, "needpowerinput").gameObject.GetComponent<UIInput>();
            btn_acceptAll = MMUIHelper.FindDeepChild(this.gameObject, "option1").gameObject;
            btn_acceptNone = MMUIHelper.FindDeepChild(this.gameObject, "option2").gameObject;
            btn_needPower = MMUIHelper.FindDeepChild(this.gameObject, "option3").gameObject;
            btn_createGuild = MMUIHelper.FindDeepChild(this.gameObject, "btn_createGuild").gameObject;
            joinPage = MMUIHelper.FindDeepChild(this.gameObject, "JoinGuild").gameObject;
            createPage = MMUIHelper.FindDeepChild(this.gameObject, "CreateGuild").gameObject;
            guildScroll = MMUIHelper.FindDeepChild(this.gameObject, "GuildScroll").gameObject;
            diamondNeed = MMUIHelper.FindDeepChild(this.gameObject, "diamondNum").gameObject.GetComponent<UILabel>();
        }

        public void Register(string type)
        {
            Singleton<MessageManager>.Instance.AddListener(EventHandler, type);
        }

        public void Obsolete()
        {
        }

        /// <summary>
        /// Every message is ignored while this window's object is inactive, so data that changes
        /// while it is hidden is not drawn until a later message or the next open.
        /// </summary>
        public void EventHandler(string key, Hashtable hash)
        {
            if (this.gameObject.activeSelf)
            {
                if (key == "ChooseAnGuildIcon")
                {
                    // The sprite name is applied even when it matches none of the cases below, and
                    // in that case curBadgeID keeps its previous value; for example "5.8_tb_3"
                    // shows that sprite and sets curBadgeID to 3.
                    CreateGuildBadge.spriteName = hash["newValue"].ToString();

                    switch (hash["newValue"].ToString())
                    {
                        case "5.8_tb_1":
                            curBadgeID = 1;
                            break;
                        case "5.8_tb_2":
                            curBadgeID = 2;
                            break;
                        case "5.8_tb_3":
                            curBadgeID = 3;
                            break;
                        case "5.8_tb_4":
                            curBadgeID = 4;
                            break;
                        case "5.8_tb_5":
                            curBadgeID = 5;
                            break;
                        case "5.8_tb_6":
                            curBadgeID = 6;
                            break;
                        case "5.8_tb_7":
                            curBadgeID = 7;
                            break;
                        case "5.8_tb_8":
                            curBadgeID = 8;
                            break;
                    }
                }
                if (key == "RefreshCreateJoinWindow")
                {
                }
                if (key == "RefreshGuildData")
                {
                }
                //刷新申请公会列表
                if (key == "RefreshGuildList")
                {
                    GuildScrollRefresh();
                }
            }
        }

        //退出按钮
        void OnBackButtonClick(GameObject btn)
        {
            // Closing this window and opening "CastleWindow" returns the player to the castle
            // view.
            Singleton<MMUIManager>.Instance.CloseWindow("GuildCreateJoinWindow");
            Singleton<MMUIManager>.Instance.OpenWindow("CastleWindow");
        }

        //转成加入公会部分显示
        private void ChangeToJoinPart(GameObject btn)
        {
            // Keeps the two pages mutually exclusive and restyles the two tab buttons to match the
            // visible page.
            joinPage.SetActive(true);
            createPage.SetActive(false);
            SetButtonState(btn_join, true);
            SetButtonState(btn_create, false);
        }

        //转成创建公会部分显示
        private void ChangeToCreatePart(GameObject btn)
        {
            joinPage.SetActive(false);
            createPage.SetActive(true);
            SetButtonState(btn_join, false);
            SetButtonState(btn_create, true);
        }

        //设置创建公会时候的加入模式
        private void SetToggleA(GameObject btn)
        {
            // Each toggle shows the "tik" marker on its own option only and records its mode:
            // option1 gives ReceiveAll, option2 ReceiveNone and option3 NeedPower.
            btn_acceptAll.transform.FindChild("tik").gameObject.SetActive(true);
            btn_acceptNone.transform.FindChild("tik").gameObject.SetActive(false);
            btn_needPower.transform.FindChild("tik").gameObject.SetActive(false);
            curEntryMode = TermsOfEntry.ReceiveAll;
        }

        private void SetToggleB(GameObject btn)
        {
            btn_acceptAll.transform.FindChild("tik").gameObject.SetActive(false);
            btn_acceptNone.transform.FindChild("tik").gameObject.SetActive(true);
            btn_needPower.transform.FindChild("tik").gameObject.SetActive(false);
            curEntryMode = TermsOfEntry.ReceiveNone;
        }

        private void SetToggleC(GameObject btn)
        {
            btn_acceptAll.transform.FindChild("tik").gameObject.SetActive(false);
            btn_acceptNone.transform.FindChild("tik").gameObject.SetActive(false);
            btn_needPower.transform.FindChild("tik").gameObject.SetActive(true);
            curEntryMode = TermsOfEntry.NeedPower;
        }

        /// <summary>
        /// Reads the cost the same way OnWindowOpen does, then runs its checks in a fixed order:
        /// forbidden word, blanks or symbols, empty name, diamonds. The first failing check shows
        /// its message and stops; only when all pass does a confirmation popup open.
        /// </summary>
        private void OnCreateGuildBtnClick(GameObject btn)
        {
            float neededDiamond = 1000;
            foreach (GuildCommonSetting temp in MonoSingleton<LocalData>.Instance.GuildCommonSettingList)
                if (temp.ValueDescribe == "CreateGuildCost")
                {
                    neededDiamond = temp.CostValue;
                }
            string newGuildName = guildNameInput.value;
            string newGuildDes = guildDesInput.value;
            // The entry mode is copied into a local and captured by the lambda, whereas curBadgeID
            // is a field read only when the user confirms, so a badge picked while the popup is
            // open is the one sent.
            TermsOfEntry entryway = curEntryMode;
            int needpower;
            // When the text is not a whole number, TryParse leaves needpower at 0, so an empty box
            // or "abc" sends a requirement of 0.
            Int32.TryParse(guildPowerNeedInput.value, out needpower);

            if (Singleton<RandomNameManager>.Instance.IsNameContainForbiddenWord(newGuildName))
            {
                MessageHelper.ShowShortMessage(
                    LocalizationHelper.FormatString("LOCAL_TEXT_CS_590"));

                return;
            }
            if (Singleton<RandomNameManager>.Instance.IsNameContainBlankOrSomeOhterSymbol(newGuildName))
            {
                MessageHelper.ShowShortMessage(
                    LocalizationHelper.FormatString("LOCAL_TEXT_CS_592")); //输入的信息中有空格等非法字符
                return;
            }
            if (newGuildName == string.Empty)
            {
                MessageHelper.ShowShortMessage(
                    LocalizationHelper.FormatString("LOCAL_TEXT_CS_593")); //名字为空时候给予提示
                return;
            }
            // The diamond count is truncated to int before it is compared with the float cost;
            // with a cost of 1000, 999 diamonds are refused.
            if ((int)User.Me.CurHero.Diamond < neededDiamond)
            {
                MessageHelper.ShowShortMessage(
                    LocalizationHelper.FormatString("LOCAL_TEXT_CS_594")); //开团需要一定数量的钻石
                return;
            }
            // The creation request is sent only if the user confirms the popup; closing it any
            // other way sends nothing.
            Action ActionYes = () =>
            {
                //向中心服务器发送创建公会信息
                Singleton<GuildDataManager>.Instance.AskToCreateGuild(newGuildName, curBadgeID, entryway, needpower,
                    newGuildDes);
            };

            string content = LocalizationHelper.FormatString("LOCAL_TEXT_CS_595");
            Singleton<MMUIManager>.Instance.OpenWindow("NormalMessagePopup",
                MMUIHelper.Hash(new object[] {"content", content, "action_yes", ActionYes}));
        }

        // 搜寻公会的trigger
        private void OnSearchGuildBtnClick(GameObject btn)
        {
            string searchWord = searchInput.value;
            // Only the forbidden-word check applies here, so empty search text is passed on to
            // SearchGuild unchanged.
            if (Singleton<RandomNameManager>.Instance.IsNameContainForbiddenWord(searchWord))
            {
                MessageHelper.ShowShortMessage(
                    LocalizationHelper.FormatString("LOCAL_TEXT_CS_596")); //搜索文字中包含封禁词提示
                return;
            }
            //向中心服务器发送请求
            Singleton<GuildDataManager>.Instance.SearchGuild(searchWord);
        }

        //刷新公会列表的trigger
        private void OnRefreshGuildBtnClick(GameObject btn)
        {
            Singleton<GuildDataManager>.Instance.RefreshJoinGuildList();
        }

        //选择公会徽章的触发器
        private void OnChooseBadgeBtnClick(GameObject btn)
        {
            Singleton<MMUIManager>.Instance.OpenWindow("ChooseGuildBadgePopup");
        }

        private void GuildScrollRefresh()
        {
            // Old rows are destroyed before new ones are built, so repeated refreshes never leave
            // duplicate rows.
            for (int i = 0; i < ShowBarList.Count; i++)
            {
                Destroy(ShowBarList[i]);
            }
            ShowBarList.Clear();
            for (int i = 0; i < Singleton<GuildDataManager>.Instance.CurShowDataList.Count; i++)
            {
                // Rows are parented under "itemParent", scaled back to 1 and stacked 210 units
                // apart from y = 186; rows 0, 1 and 2 sit at y 186, -24 and -234, all at x -324.
                GameObject Bar = Instantiate(GuildInfoShowPrefeb);
                Bar.GetComponent<GuildInfoShowBarUI>().InitGuildInfoShowBar(Singleton<GuildDataManager>.Instance.CurShowDataList[i]);
                Bar.transform.parent = guildScroll.transform.FindChild("itemParent");
                Bar.transform.localScale = new Vector3(1f, 1f, 1f);
                Bar.transform.localPosition = new Vector3(-324f, 186- 210 * i, 0);
                ShowBarList.Add(Bar);
            }
        }
        /// <summary>
        /// The active tab gets sprite "5.7_button_1" and a white label, the inactive one
        /// "5.7_button_2" and a blue-grey label of RGB 126, 143, 177; normalSprite is set as well
        /// so the button's idle state shows the same sprite.
        /// </summary>
        private void SetButtonState(GameObject obj,bool isActive)
        {
            if (isActive)
            {
                obj.GetComponent<UISprite>().spriteName = "5.7_button_1";
                obj.GetComponent<UIButton>().normalSprite = "5.7_button_1";
                obj.transform.FindChild("Label").gameObject.GetComponent<UILabel>().color = new Color(1f, 1f, 1f, 1f);
            }
            else
            {
                obj.GetComponent<UISprite>().spriteName = "5.7_button_2";
                obj.GetComponent<UIButton>().normalSprite = "5.7_button_2";
                obj.transform.FindChild("Label").gameObject.GetComponent<UILabel>().color = new Color(126f/255f,143f/255f,177f/255f, 1f);
            }
        }
    }
}
