/*
 * Shows a ranking popup with six tabs: power, bonus, stage, pvp, guild power and guild battle.
 * Each tab is a button paired with a page object. Choosing a tab highlights its button, shows its
 * page and asks a rank manager for data. When the matching message key arrives through the
 * listener registered for "Data", EventHandler refreshes that page. LoadContent finds the buttons
 * and pages by name, OnInitialize wires the clicks and the listener, and OnWindowOpen opens the
 * power tab. Every method first checks a static XLua hotfix bridge and, when one is assigned, runs
 * it instead of the C# body.
 */
using System;
using System.Collections;
using UnityEngine;
using LitJson;
using IxdeZo.Data;
using FensaVel.UI;

namespace IxdeZo.UI {
    /// <summary>
    /// LuaCallCSharp exposes the type to Lua, and Hotfix(Stateless) marks it for XLua hotfixing,
    /// which is what the static DelegateBridge fields serve.
    /// </summary>
    [XLua.LuaCallCSharp(XLua.GenFlag.No)]
    [XLua.Hotfix(XLua.HotfixFlag.Stateless)]
    public class EDTotalRankPopup : FensaVel.UI.MMUIBaseWindow
    {
        public void Register(string type)
        {
            // When a hotfix bridge is set, Lua handles registration and the C# listener is not
            // added.
            XLua.DelegateBridge __gen_delegate = __Hotfix0_Register;
            if (__gen_delegate != null)
            {
                __gen_delegate.__Gen_Delegate_Imp10(this, type);
            }
            else
            {
                // Subscribes EventHandler to messages of the given type; the rank replies are then
                // told apart by the key argument.
                Singleton<MessageManager>.Instance.AddListener(new MessageDelegate(this.EventHandler), type);
            }
        }

        /// <summary>
        /// Has no C# body, so it only does something when a hotfix is assigned.
        /// </summary>
        public void Obsolete()
        {
            XLua.DelegateBridge __gen_delegate = __Hotfix0_Obsolete;
            if (__gen_delegate != null)
            {
                __gen_delegate.__Gen_Delegate_Imp9(this);
            }
        }

        public void EventHandler(string key, Hashtable hash)
        {
            XLua.DelegateBridge __gen_delegate = __Hotfix0_EventHandler;
            if (__gen_delegate != null)
            {
                __gen_delegate.__Gen_Delegate_Imp12(this, key, hash);
                return;
            }
            // Every branch needs the popup to be active, so replies that land while it is hidden
            // are ignored. A key matches at most one branch, which turns on its page and calls
            // RefreshUI, answering the request made in ChoosePage.
            if (base.gameObject.activeSelf && key == "getPvpRank")
            {
                this.rank_pvp.SetActive(true);
                this.rank_pvp.GetComponent<baseRankPage>().RefreshUI();
            }
            if (base.gameObject.activeSelf && key == "getBonusRank")
            {
                this.rank_bonus.SetActive(true);
                this.rank_bonus.GetComponent<baseRankPage>().RefreshUI();
            }
            if (base.gameObject.activeSelf && key == "getStageRank")
            {
                this.rank_stage.SetActive(true);
                this.rank_stage.GetComponent<baseRankPage>().RefreshUI();
            }
            if (base.gameObject.activeSelf && key == "getPowerRank")
            {
                this.rank_power.SetActive(true);
                this.rank_power.GetComponent<baseRankPage>().RefreshUI();
            }
            if (base.gameObject.activeSelf && key == "getGuildTotalPowerRank")
            {
                this.rank_guild.SetActive(true);
                this.rank_guild.GetComponent<baseRankPage>().RefreshUI();
            }
            if (base.gameObject.activeSelf && key == "getGuildBattleRank")
            {
                this.rank_guildBattle.SetActive(true);
                this.rank_guildBattle.GetComponent<baseRankPage>().RefreshUI();
            }
        }

        /// <summary>
        /// Looks up each tab button and rank page by child name anywhere under the popup.
        /// OnInitialize, OnWindowOpen, ChoosePage and EventHandler all read these fields, so they
        /// need this to have run first.
        /// </summary>
        public override void LoadContent()
        {
            XLua.DelegateBridge __gen_delegate = __Hotfix0_LoadContent;
            if (__gen_delegate != null)
            {
                __gen_delegate.__Gen_Delegate_Imp9(this);
            }
            else
            {
                this.btn_power = MMUIHelper.FindDeepChild(base.gameObject, "btn_power").gameObject;
                this.btn_bonus = MMUIHelper.FindDeepChild(base.gameObject, "btn_bonus").gameObject;
                this.btn_stage = MMUIHelper.FindDeepChild(base.gameObject, "btn_stage").gameObject;
                this.btn_close = MMUIHelper.FindDeepChild(base.gameObject, "btn_close").gameObject;
                this.btn_pvp = MMUIHelper.FindDeepChild(base.gameObject, "btn_pvp").gameObject;
                this.btn_guild = MMUIHelper.FindDeepChild(base.gameObject, "btn_guild").gameObject;
                this.btn_guildBattle = MMUIHelper.FindDeepChild(base.gameObject, "btn_guildBattle").gameObject;
                this.rank_pvp = MMUIHelper.FindDeepChild(base.gameObject, "rank_pvp").gameObject;
                this.rank_power = MMUIHelper.FindDeepChild(base.gameObject, "rank_power").gameObject;
                this.rank_bonus = MMUIHelper.FindDeepChild(base.gameObject, "rank_bonus").gameObject;
                this.rank_stage = MMUIHelper.FindDeepChild(base.gameObject, "rank_stage").gameObject;
                this.rank_guild = MMUIHelper.FindDeepChild(base.gameObject, "rank_guild").gameObject;
                this.rank_guildBattle = MMUIHelper.FindDeepChild(base.gameObject, "rank_guildBattle").gameObject;
            }
        }

        public override void OnWindowOpen(Hashtable hash, MMUIWindowInfo windowInfoData)
        {
            XLua.DelegateBridge __gen_delegate = __Hotfix0_OnWindowOpen;
            if (__gen_delegate != null)
            {
                __gen_delegate.__Gen_Delegate_Imp12(this, hash, windowInfoData);
            }
            else
            {
                base.OnWindowOpen(hash, windowInfoData);
                // Opens on the power tab. ChoosePage returns early when currentBtn is already
                // "btn_power", so reopening after the power tab was last shown makes no new power
                // rank request.
                this.ChoosePage(this.btn_power);
            }
        }

        public override void OnInitialize()
        {
            XLua.DelegateBridge __gen_delegate = __Hotfix0_OnInitialize;
            if (__gen_delegate != null)
            {
                __gen_delegate.__Gen_Delegate_Imp9(this);
            }
            else
            {
                base.OnInitialize();
                // Listens on the "Data" message type, whose keys EventHandler matches to the rank
                // pages.
                this.Register("Data");
                // Uses btn_close as found by LoadContent; a missing child would already have
                // failed there.
                UIEventListener.Get(this.btn_close).onClick = delegate(GameObject go)
                {
                    Singleton<MMUIManager>.Instance.CloseWindow("EDTotalRankPopup");
                };
                // Tab clicks are wired from the serialized buttons array, not from the btn_
                // fields; each button's name decides which branch ChoosePage takes.
                GameObject[] tabButtons = this.buttons;
                for (int i = 0; i < tabButtons.Length; i++)
                {
                    GameObject btn = tabButtons[i];
                    UIEventListener.Get(btn).onClick = new UIEventListener.VoidDelegate(this.ChoosePage);
                }
            }
        }

        public override void OnDestroy()
        {
            XLua.DelegateBridge __gen_delegate = __Hotfix0_OnDestroy;
            if (__gen_delegate != null)
            {
                __gen_delegate.__Gen_Delegate_Imp9(this);
            }
            else
            {
                base.OnDestroy();
            }
        }

        public void ChoosePage(GameObject btn)
        {
            XLua.DelegateBridge __gen_delegate = __Hotfix0_ChoosePage;
            if (__gen_delegate != null)
            {
                __gen_delegate.__Gen_Delegate_Imp10(this, btn);
            }
            else
            {
                // Clicking the tab that is already selected does nothing, so its rank is not
                // fetched again.
                if (this.currentBtn == btn.name)
                {
                    return;
                }
                // Hides every page in the serialized pages array and resets every tab to the
                // unselected sprite before the chosen one is set, so at most one page and one
                // highlighted tab remain.
                GameObject[] rankPages = this.pages;
                for (int i = 0; i < rankPages.Length; i++)
                {
                    GameObject page = rankPages[i];
                    page.SetActive(false);
                }
                GameObject[] tabButtons = this.buttons;
                for (int j = 0; j < tabButtons.Length; j++)
                {
                    GameObject tabButton = tabButtons[j];
                    tabButton.GetComponent<UISprite>().spriteName = "4.6_button_1";
                    tabButton.GetComponent<UIButton>().normalSprite = "4.6_button_1";
                }
                // For the matching tab, this highlights the button, shows its page, resets the
                // page with ClosePanel and then requests the data. EventHandler calls RefreshUI
                // when the reply key arrives. The pvp tab asks PvpManager, and the others ask
                // EDTotalRankManager. A name that matches no branch leaves all pages hidden.
                if (btn.name == "btn_power")
                {
                    btn.GetComponent<UISprite>().spriteName = "4.6_button_2";
                    btn.GetComponent<UIButton>().normalSprite = "4.6_button_2";
                    this.rank_power.SetActive(true);
                    this.rank_power.GetComponent<baseRankPage>().ClosePanel();
                    Singleton<EDTotalRankManager>.Instance.GetPowerRank();
                }
                else if (btn.name == "btn_bonus")
                {
                    btn.GetComponent<UISprite>().spriteName = "4.6_button_2";
                    btn.GetComponent<UIButton>().normalSprite = "4.6_button_2";
                    this.rank_bonus.SetActive(true);
                    this.rank_bonus.GetComponent<baseRankPage>().ClosePanel();
                    Singleton<EDTotalRankManager>.Instance.GetBonusRank();
                }
                else if (btn.name == "btn_stage")
                {
                    btn.GetComponent<UISprite>().spriteName = "4.6_button_2";
                    btn.GetComponent<UIButton>().normalSprite = "4.6_button_2";
                    this.rank_stage.SetActive(true);
                    this.rank_stage.GetComponent<baseRankPage>().ClosePanel();
                    Singleton<EDTotalRankManager>.Instance.GetStageRank();
                }
                else if (btn.name == "btn_pvp")
                {
                    btn.GetComponent<UISprite>().spriteName = "4.6_button_2";
                    btn.GetComponent<UIButton>().normalSprite = "4.6_button_2";
                    this.rank_pvp.SetActive(true);
                    this.rank_pvp.GetComponent<baseRankPage>().ClosePanel();
                    Singleton<PvpManager>.Instance.GetPvpRank();
                }
                else if (btn.name == "btn_guild")
                {
                    btn.GetComponent<UISprite>().spriteName = "4.6_button_2";
                    btn.GetComponent<UIButton>().normalSprite = "4.6_button_2";
                    this.rank_guild.SetActive(true);
                    this.rank_guild.GetComponent<baseRankPage>().ClosePanel();
                    Singleton<EDTotalRankManager>.Instance.GetGuildPowerRank();
                }
                else if (btn.name == "btn_guildBattle")
                {
                    btn.GetComponent<UISprite>().spriteName = "4.6_button_2";
                    btn.GetComponent<UIButton>().normalSprite = "4.6_button_2";
                    this.rank_guildBattle.SetActive(true);
                    this.rank_guildBattle.GetComponent<baseRankPage>().ClosePanel();
                    Singleton<EDTotalRankManager>.Instance.GetGuildBattleRank();
                }
                // Stored even for a name that matched no branch, so clicking that button again
                // returns early.
                this.currentBtn = btn.name;
            }
        }

        private GameObject btn_power;

        private GameObject btn_bonus;

        private GameObject btn_stage;

        private GameObject btn_pvp;

        private GameObject btn_guild;

        private GameObject btn_guildBattle;

        private GameObject rank_pvp;

        private GameObject rank_power;

        private GameObject rank_bonus;

        private GameObject rank_stage;

        private GameObject rank_guild;

        private GameObject rank_guildBattle;

        private GameObject btn_close;

        /// <summary>
        /// Set in the inspector. ChoosePage resets sprites over this array and hides pages from the
        /// next one, separately from the named fields.
        /// </summary>
        [SerializeField]
        private GameObject[] buttons;

        [SerializeField]
        private GameObject[] pages;

        public bool isFromBattlePage;

        /// <summary>
        /// Name of the last chosen tab button. It is null until the first ChoosePage, so the first
        /// call never returns early.
        /// </summary>
        private string currentBtn;

        /// <summary>
        /// Runs the constructor hotfix when one is assigned; otherwise only field initialisers
        /// apply.
        /// </summary>
        public EDTotalRankPopup()
        {
            XLua.DelegateBridge __gen_delegate = _c__Hotfix0_ctor;
            if (__gen_delegate != null)
            {
                __gen_delegate.__Gen_Delegate_Imp9(this);
            }
        }

        private static XLua.DelegateBridge _c__Hotfix0_ctor;

        private static UIEventListener.VoidDelegate bab;

        #region Hotfix
        /// <summary>
        /// Each bridge stays null unless a Lua hotfix is installed for the matching method, in
        /// which case that method forwards its arguments to it.
        /// </summary>
        private static XLua.DelegateBridge __Hotfix0_Register;
        private static XLua.DelegateBridge __Hotfix0_Obsolete;
        private static XLua.DelegateBridge __Hotfix0_EventHandler;
        private static XLua.DelegateBridge __Hotfix0_LoadContent;
        private static XLua.DelegateBridge __Hotfix0_OnWindowOpen;
        private static XLua.DelegateBridge __Hotfix0_OnInitialize;
        private static XLua.DelegateBridge __Hotfix0_OnDestroy;
        private static XLua.DelegateBridge __Hotfix0_ChoosePage;
        #endregion
    }
}
