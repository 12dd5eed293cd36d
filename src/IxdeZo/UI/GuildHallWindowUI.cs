/*
 * Runs the guild hall window, which has two tabs. The info tab shows guild stats, entry terms, the
 * description and a log list. The member tab shows a LoopScrollView of GuildMemberInfo rows.
 * RefreshHallWindow fills the info labels from GuildDataManager.MyCurrentGuildStatus and ends by
 * rebuilding the log. RefreshMemberScroll rebuilds the member list only while the member tab is
 * visible, and switching to that tab refreshes it. The "Data" listener routes refresh messages to
 * these methods. The exit button asks for confirmation before leaving the guild, or before
 * dissolving it when the player is leader.
 */
namespace IxdeZo.UI{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using UnityEngine;
    
/// <summary>
/// Wraps one GuildMemberInfo as a LoopItemData for the member scroll view. OnInitMemberData reads
/// it back.
/// </summary>
public class GuildMemberData : FensaVel.UI.LoopItemData {
    
    public IxdeZo.Data.GuildMemberInfo thisMemberInfo;
    
    public GuildMemberData(IxdeZo.Data.GuildMemberInfo info) : 
            base() {
        this.thisMemberInfo = info;
    }
}

public class GuildHallWindowUI : FensaVel.UI.MMUIBaseWindow {
    
    /// <summary>
    /// Prefab copied once per log entry by RefreshLogScroll.
    /// </summary>
    public UnityEngine.GameObject LogLinePrefeb;
    
    public UnityEngine.GameObject MemberInfoLinePrefeb;
    
    private UnityEngine.GameObject btn_guildInfo;
    
    private UnityEngine.GameObject btn_guildMember;
    
    private UnityEngine.GameObject btn_setting;
    
    private UnityEngine.GameObject btn_back;
    
    private UnityEngine.GameObject btn_exitGuild;
    
    private UnityEngine.GameObject btn_curGuildGold;
    
    private UILabel curGold;
    
    private UISprite guildBadgeIcon;
    
    private UILabel guildMemberCountLabel;
    
    private UILabel guildNameLabel;
    
    private UILabel guildEXPLabel;
    
    private UISprite guildEXPBar;
    
    private UILabel guildLevelLabel;
    
    private UILabel guildLeaderLabel;
    
    private UILabel guildRankLabel;
    
    private UILabel guildPowerLabel;
    
    private UILabel guildMemberPartCountLabel;
    
    private UIScrollView memberScroll;
    
    private UnityEngine.GameObject memberItemParent;
    
    private UIScrollView logScroll;
    
    private UnityEngine.GameObject logItemParent;
    
    private UILabel entryLabel;
    
    private UILabel guildDes;
    
    /// <summary>
    /// infoPart and memberPart are the two tab roots. ChangeToInfoPart and ChangeToMemberPart keep
    /// exactly one of them active.
    /// </summary>
    private UnityEngine.GameObject infoPart;
    
    private UnityEngine.GameObject memberPart;
    
    /// <summary>
    /// Log line objects from the latest RefreshLogScroll, cleared and refilled on each rebuild.
    /// </summary>
    private List<UnityEngine.GameObject> logScrollList = new List<UnityEngine.GameObject>();
    
    private List<UnityEngine.GameObject> memberScrollList = new List<UnityEngine.GameObject>();
    
    public override void OnInitialize() {
        // Every listener below uses a button field, so LoadContent must have run before this.
        base.OnInitialize();
        this.Register("Data");
        UIEventListener.Get(this.btn_back).onClick = new UIEventListener.VoidDelegate(this.OnBackButtonClick);
        UIEventListener.Get(this.btn_curGuildGold).onClick = new UIEventListener.VoidDelegate(this.OnGuildGoldButtonClick);
        UIEventListener.Get(this.btn_exitGuild).onClick = new UIEventListener.VoidDelegate(this.OnExitGuildButtonClick);
        UIEventListener.Get(this.btn_guildInfo).onClick = new UIEventListener.VoidDelegate(this.ChangeToInfoPart);
        UIEventListener.Get(this.btn_guildMember).onClick = new UIEventListener.VoidDelegate(this.ChangeToMemberPart);
        UIEventListener.Get(this.btn_setting).onClick = new UIEventListener.VoidDelegate(this.OnSettingButtonClick);
    }
    
    public override void OnWindowOpen(Hashtable hash, FensaVel.UI.MMUIWindowInfo windowInfoData) {
        base.OnWindowOpen(hash, windowInfoData);
        // The info labels and log are always refreshed on open. The member list is refreshed only
        // if its scroll object is active, and RefreshMemberScroll also checks the member tab
        // itself.
        this.RefreshHallWindow();
        if (this.memberScroll.gameObject.activeSelf) {
            this.RefreshMemberScroll();
        }
    }
    
    public override void LoadContent() {
        this.btn_guildInfo = FensaVel.UI.MMUIHelper.FindDeepChild(this.gameObject, "btn_guildInfo").gameObject;
        this.btn_guildMember = FensaVel.UI.MMUIHelper.FindDeepChild(this.gameObject, "btn_guildMember").gameObject;
        this.btn_setting = FensaVel.UI.MMUIHelper.FindDeepChild(this.gameObject, "btn_setting").gameObject;
        this.btn_back = FensaVel.UI.MMUIHelper.FindDeepChild(this.gameObject, "btn_back").gameObject;
        this.btn_exitGuild = FensaVel.UI.MMUIHelper.FindDeepChild(this.gameObject, "btn_exitGuild").gameObject;
        this.btn_curGuildGold = FensaVel.UI.MMUIHelper.FindDeepChild(this.gameObject, "btn_curGuildGold").gameObject;
        // FindChild searches direct children only, so goldLabel must be an immediate child of the
        // gold button.
        this.curGold = this.btn_curGuildGold.transform.FindChild("goldLabel").gameObject.GetComponent<UILabel>();
        this.guildBadgeIcon = FensaVel.UI.MMUIHelper.FindDeepChild(this.gameObject, "guildIcon").gameObject.GetComponent<UISprite>();
        this.guildMemberCountLabel = FensaVel.UI.MMUIHelper.FindDeepChild(this.gameObject, "membercount").gameObject.GetComponent<UILabel>();
        this.guildNameLabel = FensaVel.UI.MMUIHelper.FindDeepChild(this.gameObject, "guildName").gameObject.GetComponent<UILabel>();
        this.guildEXPLabel = FensaVel.UI.MMUIHelper.FindDeepChild(this.gameObject, "explabel").gameObject.GetComponent<UILabel>();
        this.guildEXPBar = FensaVel.UI.MMUIHelper.FindDeepChild(this.gameObject, "fillbar").gameObject.GetComponent<UISprite>();
        this.guildLevelLabel = FensaVel.UI.MMUIHelper.FindDeepChild(this.gameObject, "guildLevel").gameObject.GetComponent<UILabel>();
        this.guildLeaderLabel = FensaVel.UI.MMUIHelper.FindDeepChild(this.gameObject, "leaderName").gameObject.GetComponent<UILabel>();
        this.guildRankLabel = FensaVel.UI.MMUIHelper.FindDeepChild(this.gameObject, "guildRank").gameObject.GetComponent<UILabel>();
        this.guildPowerLabel = FensaVel.UI.MMUIHelper.FindDeepChild(this.gameObject, "guildPower").gameObject.GetComponent<UILabel>();
        this.guildMemberPartCountLabel = FensaVel.UI.MMUIHelper.FindDeepChild(this.gameObject, "memberCountlabel").gameObject.GetComponent<UILabel>();
        this.memberScroll = FensaVel.UI.MMUIHelper.FindDeepChild(this.gameObject, "memberScroll").gameObject.GetComponent<UIScrollView>();
        // Both scroll views expect a direct child named itemParent to hold their rows.
        this.memberItemParent = this.memberScroll.transform.FindChild("itemParent").gameObject;
        this.logScroll = FensaVel.UI.MMUIHelper.FindDeepChild(this.gameObject, "logScroll").gameObject.GetComponent<UIScrollView>();
        this.logItemParent = this.logScroll.transform.FindChild("itemParent").gameObject;
        this.entryLabel = FensaVel.UI.MMUIHelper.FindDeepChild(this.gameObject, "entryTypeLabel").gameObject.GetComponent<UILabel>();
        this.guildDes = FensaVel.UI.MMUIHelper.FindDeepChild(this.gameObject, "guildDesLabel").gameObject.GetComponent<UILabel>();
        this.infoPart = FensaVel.UI.MMUIHelper.FindDeepChild(this.gameObject, "GuildInfo").gameObject;
        this.memberPart = FensaVel.UI.MMUIHelper.FindDeepChild(this.gameObject, "GuildMember").gameObject;
    }
    
    public void Register(string type) {
        Singleton<MessageManager>.Instance.AddListener(new IxdeZo.Data.MessageDelegate(this.EventHandler), type);
    }
    
    public void Obsolete() {
    }
    
    public void EventHandler(string key, Hashtable hash) {
        // While the window is hidden every message is dropped. The next OnWindowOpen reloads
        // everything, so nothing is lost.
        if (this.gameObject.activeSelf) {
            // A full guild refresh rebuilds the info side, including the log, and the member list.
            // The narrower keys rebuild only their own list.
            if ((key == "RefreshGuildData")) {
                this.RefreshHallWindow();
                this.RefreshMemberScroll();
            }
            else {
                if ((key == "RefreshGuildMemberData")) {
                    this.RefreshMemberScroll();
                }
                else {
                    if ((key == "RefreshGuildLogData")) {
                        this.RefreshLogScroll();
                    }
                }
            }
            // Checked apart from the refresh chain, so a gold update is applied whatever other key
            // logic runs.
            if ((key == "GuildGold")) {
                this.curGold.text = hash["newValue"].ToString();
            }
        }
    }
    
    private void OnBackButtonClick(GameObject btn) {
        Singleton<FensaVel.UI.MMUIManager>.Instance.CloseWindow("GuildHallWindow");
        Singleton<FensaVel.UI.MMUIManager>.Instance.OpenWindow("GuildMainWindow");
    }
    
    private void OnGuildGoldButtonClick(GameObject btn) {
    }
    
    private void OnExitGuildButtonClick(GameObject btn) {
        // The leader gets the dissolve prompt and everyone else gets the exit prompt. Both open
        // NormalMessagePopup with the text under "content" and the action to run under
        // "action_yes".
        if ((Singleton<IxdeZo.Data.GuildDataManager>.Instance.MyCurrentGuildStatus.MyAuthor == IxdeZo.Data.GuildAuthor.Leader)) {
            // The manager call is wrapped in a delegate so that it only runs if the popup invokes
            // the action, not when the button is clicked.
            Action buttoYes = delegate {
                Singleton<IxdeZo.Data.GuildDataManager>.Instance.DissolveGuild();
            };
            string content = LocalizationHelper.FormatString("LOCAL_TEXT_CS_603");
            Singleton<FensaVel.UI.MMUIManager>.Instance.OpenWindow("NormalMessagePopup", FensaVel.UI.MMUIHelper.Hash(new object[] {
                        "content",
                        content,
                        "action_yes",
                        buttoYes}));
        }
        else {
            Action buttoYes = delegate {
                Singleton<IxdeZo.Data.GuildDataManager>.Instance.ExitGuild();
            };
            string content = LocalizationHelper.FormatString("LOCAL_TEXT_CS_604");
            Singleton<FensaVel.UI.MMUIManager>.Instance.OpenWindow("NormalMessagePopup", FensaVel.UI.MMUIHelper.Hash(new object[] {
                        "content",
                        content,
                        "action_yes",
                        buttoYes}));
        }
    }
    
    /// <summary>
    /// Shows the info tab and marks its button active. The log is not rebuilt here because
    /// RefreshHallWindow already rebuilds it.
    /// </summary>
    private void ChangeToInfoPart(GameObject btn) {
        this.infoPart.SetActive(true);
        this.memberPart.SetActive(false);
        this.SetButtonState(this.btn_guildInfo, true);
        this.SetButtonState(this.btn_guildMember, false);
    }
    
    private void ChangeToMemberPart(GameObject btn) {
        this.infoPart.SetActive(false);
        this.memberPart.SetActive(true);
        this.SetButtonState(this.btn_guildInfo, false);
        this.SetButtonState(this.btn_guildMember, true);
        // RefreshMemberScroll skips work while the member tab is hidden. The list is therefore
        // rebuilt here so that member data changed in the meantime appears.
        this.RefreshMemberScroll();
    }
    
    private void OnSettingButtonClick(GameObject btn) {
        Singleton<FensaVel.UI.MMUIManager>.Instance.OpenWindow("GuildSettingPopup");
    }
    
    /// <summary>
    /// Active tab buttons get the _1 sprite and a white label, and inactive ones get the _2 sprite
    /// and a tinted label.
    /// </summary>
    private void SetButtonState(GameObject obj, bool isActive) {
        if (isActive) {
            obj.GetComponent<UISprite>().spriteName = "5.7_button_1";
            // normalSprite is set too, so that UIButton's state changes return to the new sprite
            // rather than the old one.
            obj.GetComponent<UIButton>().normalSprite = "5.7_button_1";
            obj.transform.FindChild("Label").gameObject.GetComponent<UILabel>().color = new Color(1f, 1f, 1f, 1f);
        }
        else {
            obj.GetComponent<UISprite>().spriteName = "5.7_button_2";
            obj.GetComponent<UIButton>().normalSprite = "5.7_button_2";
            obj.transform.FindChild("Label").gameObject.GetComponent<UILabel>().color = new Color(0.494117677f, 0.560784340f, 0.694117665f, 1f);
        }
    }
    
    private void RefreshHallWindow() {
        if ((Singleton<IxdeZo.Data.GuildDataManager>.Instance.MyCurrentGuildStatus.IsInGuild == false)) {
            return;
        }
        // The status object is cached here for the later lines. The earlier lines read the same
        // object through the singleton each time.
        IxdeZo.Data.GuildStatusInfo guildStatus = Singleton<IxdeZo.Data.GuildDataManager>.Instance.MyCurrentGuildStatus;
        this.guildBadgeIcon.spriteName = ("5.8_tb_" + Singleton<IxdeZo.Data.GuildDataManager>.Instance.MyCurrentGuildStatus.BasicGuildData.GuildIconID.ToString());
        // Shown as current over maximum, for example 18 and 30 give "18/30". The member tab's
        // count label repeats the same text further down.
        this.guildMemberCountLabel.text = (Singleton<IxdeZo.Data.GuildDataManager>.Instance.MyCurrentGuildStatus.BasicGuildData.CurMemberCount.ToString() + ("/" + Singleton<IxdeZo.Data.GuildDataManager>.Instance.MyCurrentGuildStatus.BasicGuildData.CurMaxMember.ToString()));
        this.guildNameLabel.text = Singleton<IxdeZo.Data.GuildDataManager>.Instance.MyCurrentGuildStatus.BasicGuildData.GuildName;
        this.guildEXPLabel.text = (Singleton<IxdeZo.Data.GuildDataManager>.Instance.MyCurrentGuildStatus.CurrentGuildEXP.ToString() + ("/" + Singleton<IxdeZo.Data.GuildDataManager>.Instance.MyCurrentGuildStatus.EXPNeeded.ToString()));
        // Both values are cast to int and then to float, so the division is floating-point. For
        // example, 300 of 1200 gives a fill of 0.25.
        this.guildEXPBar.fillAmount = (((float)(((int)(Singleton<IxdeZo.Data.GuildDataManager>.Instance.MyCurrentGuildStatus.CurrentGuildEXP))) / ((float)(((int)(Singleton<IxdeZo.Data.GuildDataManager>.Instance.MyCurrentGuildStatus.EXPNeeded))))));
        // At max level the EXP text and bar are overridden after the division, showing "MAX" and a
        // full bar.
        if (Singleton<IxdeZo.Data.GuildDataManager>.Instance.MyCurrentGuildStatus.IsMaxLevel) {
            this.guildEXPLabel.text = "MAX";
            this.guildEXPBar.fillAmount = 1f;
        }
        this.guildLevelLabel.text = Singleton<IxdeZo.Data.GuildDataManager>.Instance.MyCurrentGuildStatus.BasicGuildData.GuildLevel.ToString();
        this.guildLeaderLabel.text = Singleton<IxdeZo.Data.GuildDataManager>.Instance.MyCurrentGuildStatus.GuildLeaderName;
        this.guildRankLabel.text = Singleton<IxdeZo.Data.GuildDataManager>.Instance.MyCurrentGuildStatus.BasicGuildData.GuildRank.ToString();
        this.guildPowerLabel.text = Singleton<IxdeZo.Data.GuildDataManager>.Instance.MyCurrentGuildStatus.BasicGuildData.GuildTotalPower.ToString();
        // Each entry term picks its own localized text, and NeedPower also inserts the power
        // requirement. A term outside these three leaves the label with its previous text.
        switch (guildStatus.BasicGuildData.EntryTerm) {
            case IxdeZo.Data.TermsOfEntry.ReceiveAll:
                this.entryLabel.text = LocalizationHelper.FormatString("LOCAL_TEXT_CS_159");
                break;
            case IxdeZo.Data.TermsOfEntry.ReceiveNone:
                this.entryLabel.text = LocalizationHelper.FormatString("LOCAL_TEXT_CS_160");
                break;
            case IxdeZo.Data.TermsOfEntry.NeedPower:
                this.entryLabel.text = LocalizationHelper.FormatString("LOCAL_TEXT_CS_161", guildStatus.BasicGuildData.EntryPowerNeeded.ToString());
                break;
        }
        this.guildDes.text = guildStatus.GuildDes;
        // The setting button is hidden first and shown again only for leader or vice leader. A
        // rank change therefore takes effect on the next refresh.
        this.btn_setting.SetActive(false);
        if (((guildStatus.MyAuthor == IxdeZo.Data.GuildAuthor.ViceLeader) || (guildStatus.MyAuthor == IxdeZo.Data.GuildAuthor.Leader))) {
            this.btn_setting.SetActive(true);
        }
        this.btn_curGuildGold.transform.FindChild("goldLabel").gameObject.GetComponent<UILabel>().text = Singleton<IxdeZo.Data.GuildDataManager>.Instance.MyGuildGoldNumber.ToString();
        // The exit label is set to the default text first and replaced with the leader's text when
        // the player is leader, so it matches the prompt in OnExitGuildButtonClick.
        this.btn_exitGuild.transform.FindChild("Label").gameObject.GetComponent<UILabel>().text = LocalizationHelper.FormatString("LOCAL_TEXT_CS_162");
        if ((guildStatus.MyAuthor == IxdeZo.Data.GuildAuthor.Leader)) {
            this.btn_exitGuild.transform.FindChild("Label").gameObject.GetComponent<UILabel>().text = LocalizationHelper.FormatString("LOCAL_TEXT_CS_163");
        }
        this.guildMemberPartCountLabel.text = (guildStatus.BasicGuildData.CurMemberCount.ToString() + ("/" + guildStatus.BasicGuildData.CurMaxMember.ToString()));
        // The log is rebuilt as part of every hall refresh, on top of the separate
        // RefreshGuildLogData message.
        this.RefreshLogScroll();
    }
    
    private void RefreshMemberScroll() {
        // Skips the rebuild while the member tab is hidden. ChangeToMemberPart calls this again
        // once the tab is shown.
        if ((this.memberPart.activeSelf == false)) {
            return;
        }
        this.RefreshMember();
    }
    
    private void RefreshLogScroll() {
        // Old rows are removed through their parent's children, and logScrollList is only emptied,
        // never used to destroy them.
        FensaVel.UI.MMUIHelper.DestroyAllChildren(this.logScroll.transform.FindChild("itemParent"));
        this.logScrollList.Clear();
        for (int i = 0; (i < Singleton<IxdeZo.Data.GuildDataManager>.Instance.MyCurrentGuildStatus.GuildLogList.Count); i++) {
            GameObject logItem = UnityEngine.Object.Instantiate(this.LogLinePrefeb);
            logItem.transform.parent = this.logScroll.transform.FindChild("itemParent");
            logItem.transform.localScale = new Vector3(1f, 1f, 1f);
            // Rows stack downward 28 units apart from y 70.6. For example, the fourth entry (i =
            // 3) sits at y -13.4, and x stays fixed at -64.
            logItem.transform.localPosition = new Vector3(-64f, (70.6f - (28f * i)), 0f);
            IxdeZo.Data.GuildCommonAction action = Singleton<IxdeZo.Data.GuildDataManager>.Instance.MyCurrentGuildStatus.GuildLogList[i].Action;
            string name = Singleton<IxdeZo.Data.GuildDataManager>.Instance.MyCurrentGuildStatus.GuildLogList[i].Name;
            // Each action type picks its own localized line with the entry's name inserted. An
            // action outside these six leaves the prefab's label text unchanged.
            switch (action) {
                case IxdeZo.Data.GuildCommonAction.Create:
                    logItem.transform.FindChild("Label").gameObject.GetComponent<UILabel>().text = LocalizationHelper.FormatString("LOCAL_TEXT_CS_164", name);
                    break;
                case IxdeZo.Data.GuildCommonAction.Demoted:
                    logItem.transform.FindChild("Label").gameObject.GetComponent<UILabel>().text = LocalizationHelper.FormatString("LOCAL_TEXT_CS_165", name);
                    break;
                case IxdeZo.Data.GuildCommonAction.Exit:
                    logItem.transform.FindChild("Label").gameObject.GetComponent<UILabel>().text = LocalizationHelper.FormatString("LOCAL_TEXT_CS_166", name);
                    break;
                case IxdeZo.Data.GuildCommonAction.Promoted:
                    logItem.transform.FindChild("Label").gameObject.GetComponent<UILabel>().text = LocalizationHelper.FormatString("LOCAL_TEXT_CS_167", name);
                    break;
                case IxdeZo.Data.GuildCommonAction.Kicked:
                    logItem.transform.FindChild("Label").gameObject.GetComponent<UILabel>().text = LocalizationHelper.FormatString("LOCAL_TEXT_CS_168", name);
                    break;
                case IxdeZo.Data.GuildCommonAction.Join:
                    logItem.transform.FindChild("Label").gameObject.GetComponent<UILabel>().text = LocalizationHelper.FormatString("LOCAL_TEXT_CS_169", name);
                    break;
            }
            this.logScrollList.Add(logItem);
        }
    }
    
    public void RefreshMember() {
        List<FensaVel.UI.LoopItemData> tmpDatas = new List<FensaVel.UI.LoopItemData>();
        // Members are wrapped in list order. The loop scroll view receives all of them and calls
        // OnInitMemberData to fill each row it shows.
        List<IxdeZo.Data.GuildMemberInfo> tmp = Singleton<IxdeZo.Data.GuildDataManager>.Instance.MyCurrentGuildStatus.GuildMemberList;
        for (int i = 0; (i < tmp.Count); i++) {
            GuildMemberData temp = new GuildMemberData(tmp[i]);
            tmpDatas.Add(temp);
        }
        this.memberScroll.gameObject.GetComponent<FensaVel.UI.LoopScrollView>().CommonInitOrReset(tmpDatas, new FensaVel.UI.LoopScrollView.ItemInitDelegate(this.OnInitMemberData));
    }
    
    private void OnInitMemberData(FensaVel.UI.LoopItemObject member, FensaVel.UI.LoopItemData itemData) {
        // The as cast depends on RefreshMember being the only source of entries, all of them
        // GuildMemberData.
        GuildMemberData data = (itemData as GuildMemberData);
        GuildMemberInfoLineUI temp = member.widget.GetComponent<GuildMemberInfoLineUI>();
        temp.InitMemberLine(data.thisMemberInfo);
    }
}
}
