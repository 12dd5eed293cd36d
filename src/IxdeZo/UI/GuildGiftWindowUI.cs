/*
 * Shows the guild gift screen: guild icon, request chances left, guild gold and the list of genius
 * gift requests. RefreshWindow reads all of these from GuildDataManager.MyCurrentGuildStatus and
 * feeds the requests into a LoopScrollView. It wraps each request in GiftRequestData, and
 * OnInitRequestData fills a row from it. Messages on the "Data" channel refresh the window, update
 * the gold label or spawn a gold effect. The request button opens GuildGeniusRequestPopup while
 * chances remain.
 */
namespace IxdeZo.UI{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using UnityEngine;
    
/// <summary>
/// Wraps one GeniusGiftRequestData as a LoopItemData so the loop scroll view can carry it.
/// OnInitRequestData unwraps it again.
/// </summary>
public class GiftRequestData : FensaVel.UI.LoopItemData {
    
    public IxdeZo.Data.GeniusGiftRequestData data;
    
    public GiftRequestData(IxdeZo.Data.GeniusGiftRequestData data) : 
            base() {
        this.data = data;
    }
}

public class GuildGiftWindowUI : FensaVel.UI.MMUIBaseWindow {
    
    public UnityEngine.GameObject RequestItem;
    
    public UnityEngine.GameObject goldFx;
    
    private UISprite guildIcon;
    
    private UILabel requestAvailable;
    
    private UnityEngine.GameObject btn_help;
    
    private UnityEngine.GameObject itemParent;
    
    private UnityEngine.GameObject btn_back;
    
    private UnityEngine.GameObject btn_request;
    
    private UnityEngine.GameObject btn_guildGold;
    
    private UILabel curgold;
    
    private UIScrollView requestScroll;
    
    public override void OnInitialize() {
        // The click listeners need the buttons that LoadContent has already found.
        base.OnInitialize();
        this.Register("Data");
        UIEventListener.Get(this.btn_help).onClick = new UIEventListener.VoidDelegate(this.OnHelpButtonClick);
        UIEventListener.Get(this.btn_request).onClick = new UIEventListener.VoidDelegate(this.OnRequestButtonClick);
        UIEventListener.Get(this.btn_back).onClick = new UIEventListener.VoidDelegate(this.OnBackButtonClick);
    }
    
    public override void OnWindowOpen(Hashtable hash, FensaVel.UI.MMUIWindowInfo windowInfoData) {
        base.OnWindowOpen(hash, windowInfoData);
        this.RefreshWindow();
    }
    
    public override void LoadContent() {
        this.guildIcon = FensaVel.UI.MMUIHelper.FindDeepChild(this.gameObject, "guildIcon").gameObject.GetComponent<UISprite>();
        this.requestAvailable = FensaVel.UI.MMUIHelper.FindDeepChild(this.gameObject, "requestTime").gameObject.GetComponent<UILabel>();
        this.btn_help = FensaVel.UI.MMUIHelper.FindDeepChild(this.gameObject, "btn_help").gameObject;
        this.itemParent = FensaVel.UI.MMUIHelper.FindDeepChild(this.gameObject, "itemParent").gameObject;
        this.btn_back = FensaVel.UI.MMUIHelper.FindDeepChild(this.gameObject, "btn_back").gameObject;
        this.btn_request = FensaVel.UI.MMUIHelper.FindDeepChild(this.gameObject, "btn_request").gameObject;
        this.btn_guildGold = FensaVel.UI.MMUIHelper.FindDeepChild(this.gameObject, "btn_curGuildGold").gameObject;
        // FindChild looks only at direct children, so goldLabel must sit right under
        // btn_curGuildGold.
        this.curgold = this.btn_guildGold.transform.FindChild("goldLabel").gameObject.GetComponent<UILabel>();
        this.requestScroll = FensaVel.UI.MMUIHelper.FindDeepChild(this.gameObject, "RequestScroll").gameObject.GetComponent<UIScrollView>();
    }
    
    public void Register(string type) {
        Singleton<MessageManager>.Instance.AddListener(new IxdeZo.Data.MessageDelegate(this.EventHandler), type);
    }
    
    public void Obsolete() {
    }
    
    public void EventHandler(string key, Hashtable hash) {
        // Only reacts while the window is active. Both refresh keys rebuild the whole window.
        // GuildGold sets the label straight from the message's "newValue" without reading the
        // manager.
        if (this.gameObject.activeSelf) {
            if ((key == "RefreshGuildGiftData")) {
                this.RefreshWindow();
            }
            else {
                if ((key == "RefreshGuildData")) {
                    this.RefreshWindow();
                }
            }
            if ((key == "GuildGold")) {
                this.curgold.text = hash["newValue"].ToString();
            }
            if ((key == "successfulGuildGift")) {
                // A successful gift spawns one more gold effect object each time it fires.
                this.TriggerGoldFx();
            }
        }
    }
    
    private void OnHelpButtonClick(GameObject btn) {
        MessageHelper.ShowNormalText(LocalizationHelper.FormatString("LOCAL_TEXT_CS_601"), LocalizationHelper.FormatString("LOCAL_TEXT_CS_598"));
    }
    
    private void OnRequestButtonClick(GameObject btn) {
        // With zero chances left a short message is shown and the popup is not opened. Any other
        // count, read as an int, lets it open.
        if (((int)(Singleton<IxdeZo.Data.GuildDataManager>.Instance.MyCurrentGuildStatus.GiftInfo.RequestChanceRemain) == 0)) {
            MessageHelper.ShowShortMessage(new string[] {
                        LocalizationHelper.FormatString("LOCAL_TEXT_CS_602")});
            return;
        }
        Singleton<FensaVel.UI.MMUIManager>.Instance.OpenWindow("GuildGeniusRequestPopup");
    }
    
    private void OnBackButtonClick(GameObject btn) {
        Singleton<FensaVel.UI.MMUIManager>.Instance.CloseWindow("GuildGiftWindow");
        // Going back closes this window and then opens GuildMainWindow.
        Singleton<FensaVel.UI.MMUIManager>.Instance.OpenWindow("GuildMainWindow");
    }
    
    public void TriggerGoldFx() {
        // The effect is placed under itemParent at local (1, 1, 1) with unit scale. Its
        // RenderQueueModifier is then given the help button's UIWidget as its target.
        GameObject goldFx = UnityEngine.Object.Instantiate(this.goldFx);
        goldFx.transform.parent = this.itemParent.transform;
        goldFx.transform.localScale = new Vector3(1f, 1f, 1f);
        goldFx.transform.localPosition = new Vector3(1f, 1f, 1f);
        goldFx.GetComponent<FensaVel.UI.RenderQueueModifier>().m_target = this.btn_help.GetComponent<UIWidget>();
    }
    
    public void RefreshWindow() {
        // Nothing is updated when the player is not in a guild, so labels keep their previous
        // values.
        if ((Singleton<IxdeZo.Data.GuildDataManager>.Instance.MyCurrentGuildStatus.IsInGuild == false)) {
            return;
        }
        // The remaining chance count is passed as the argument of the localized format string.
        this.requestAvailable.text = LocalizationHelper.FormatString("LOCAL_TEXT_CS_158", Singleton<IxdeZo.Data.GuildDataManager>.Instance.MyCurrentGuildStatus.GiftInfo.RequestChanceRemain.ToString());
        // The icon sprite name is the fixed prefix followed by the guild's icon id.
        this.guildIcon.spriteName = ("5.8_tb_" + Singleton<IxdeZo.Data.GuildDataManager>.Instance.MyCurrentGuildStatus.BasicGuildData.GuildIconID.ToString());
        this.curgold.text = Singleton<IxdeZo.Data.GuildDataManager>.Instance.MyGuildGoldNumber.ToString();
        // The request list is rebuilt on every refresh, after the header labels.
        this.RefreshRequestScroll();
    }
    
    public void RefreshRequestScroll() {
        List<FensaVel.UI.LoopItemData> tmpDatas = new List<FensaVel.UI.LoopItemData>();
        // Each request from the manager's list is wrapped in order. An empty list still calls
        // CommonInitOrReset, with no entries.
        List<IxdeZo.Data.GeniusGiftRequestData> tmp = Singleton<IxdeZo.Data.GuildDataManager>.Instance.MyCurrentGuildStatus.GiftInfo.RequestList;
        for (int i = 0; (i < tmp.Count); i++) {
            GiftRequestData temp = new GiftRequestData(tmp[i]);
            tmpDatas.Add(temp);
        }
        // OnInitRequestData is handed over as the delegate that fills a row from one wrapped
        // entry.
        this.requestScroll.gameObject.GetComponent<FensaVel.UI.LoopScrollView>().CommonInitOrReset(tmpDatas, new FensaVel.UI.LoopScrollView.ItemInitDelegate(this.OnInitRequestData));
    }
    
    private void OnInitRequestData(FensaVel.UI.LoopItemObject request, FensaVel.UI.LoopItemData itemData) {
        // The entry is cast back with as, which relies on every entry coming from
        // RefreshRequestScroll as a GiftRequestData.
        GiftRequestData data = (itemData as GiftRequestData);
        GeniusRequestItemUI temp = request.widget.GetComponent<GeniusRequestItemUI>();
        temp.InitItem(data.data);
    }
}
}
