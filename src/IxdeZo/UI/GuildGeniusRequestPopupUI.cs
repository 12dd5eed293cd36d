/*
 * Lists the current hero's genius entries in a popup grid so the player can pick one and send a
 * guild request for it. RefreshScroll rebuilds the grid from User.Me.CurHero.GeniusList, and each
 * item is set up with its genius id. Pick messages arriving through the "Data" listener store the
 * picked id in chosenID and fade the other items. The accept button sends chosenID and that
 * genius's RequestNum to GuildDataManager.
 */
namespace IxdeZo.UI{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using UnityEngine;
    
public class GuildGeniusRequestPopupUI : FensaVel.UI.MMUIBaseWindow {
    
    public GameObject geniusItem;
    
    private UIScrollView bigScroll;
    
    private GameObject itemParent;
    
    private GameObject btn_accept;
    
    private GameObject btn_close;
    
    private GameObject emptyInfo;
    
    /// <summary>
    /// Item objects in the grid. RefreshScroll destroys and rebuilds them, and EventHandler walks
    /// them to fade the ones not picked.
    /// </summary>
    private List<GameObject> geniusItemList = new List<GameObject>();
    
    /// <summary>
    /// 0 means nothing is picked, and accept then sends nothing. It is reset on every open and set
    /// only by a chooseOneRequestGenius message.
    /// </summary>
    public int chosenID;
    
    public override void OnInitialize() {
        // The listeners below attach to btn_accept and btn_close, so LoadContent must already have
        // found those buttons.
        base.OnInitialize();
        this.Register("Data");
        UIEventListener.Get(this.btn_accept).onClick = new UIEventListener.VoidDelegate(this.OnAcceptButtonClick);
        UIEventListener.Get(this.btn_close).onClick = new UIEventListener.VoidDelegate(this.OnCloseButtonClick);
    }
    
    public override void OnWindowOpen(Hashtable hash, FensaVel.UI.MMUIWindowInfo windowInfoData) {
        base.OnWindowOpen(hash, windowInfoData);
        this.chosenID = 0;
        this.RefreshUI();
    }
    
    public override void LoadContent() {
        this.btn_accept = FensaVel.UI.MMUIHelper.FindDeepChild(this.gameObject, "acceptBtn").gameObject;
        this.itemParent = FensaVel.UI.MMUIHelper.FindDeepChild(this.gameObject, "ItemParent").gameObject;
        this.btn_close = FensaVel.UI.MMUIHelper.FindDeepChild(this.gameObject, "CloseButton").gameObject;
        this.emptyInfo = FensaVel.UI.MMUIHelper.FindDeepChild(this.gameObject, "emptyInfo").gameObject;
    }
    
    public void Register(string type) {
        Singleton<MessageManager>.Instance.AddListener(new IxdeZo.Data.MessageDelegate(this.EventHandler), type);
    }
    
    public void Obsolete() {
    }
    
    public void EventHandler(string key, Hashtable hash) {
        // Messages are ignored while the popup is hidden, so a refresh or pick sent then has no
        // effect until the next open.
        if (this.gameObject.activeSelf) {
            if ((key == "refreshGeniusRequestPopup")) {
                this.RefreshUI();
            }
            if ((key == "chooseOneRequestGenius")) {
                // The picked id comes in the hash under "newValue" and is parsed as an int. Every
                // item whose curGeniusID differs calls BGFade, and the picked item is left as it
                // is.
                this.chosenID = int.Parse(hash["newValue"].ToString());
                foreach (GameObject geniusItem in this.geniusItemList) {
                    if ((geniusItem.GetComponent<OptionalRequestGeniusItemUI>().curGeniusID != this.chosenID)) {
                        geniusItem.GetComponent<OptionalRequestGeniusItemUI>().BGFade();
                    }
                }
            }
        }
    }
    
    private void OnAcceptButtonClick(GameObject btn) {
        if ((this.geniusItemList.Count == 0)) {
            Singleton<FensaVel.UI.MMUIManager>.Instance.CloseWindow("GuildGeniusRequestPopup");
        }
        if ((this.chosenID == 0)) {
            return;
        }
        // Sends the picked id together with the RequestNum of that genius, cast to int.
        Singleton<IxdeZo.Data.GuildDataManager>.Instance.SendGeniusRequest(this.chosenID, ((int)(Singleton<IxdeZo.Data.GeniusManager>.Instance.GetGeniusInfoById(this.chosenID).RequestNum)));
    }
    
    private void OnCloseButtonClick(GameObject btn) {
        Singleton<FensaVel.UI.MMUIManager>.Instance.CloseWindow("GuildGeniusRequestPopup");
    }
    
    public void RefreshUI() {
        if ((Singleton<IxdeZo.Data.GuildDataManager>.Instance.MyCurrentGuildStatus.IsInGuild == false)) {
            return;
        }
        this.RefreshScroll();
    }
    
    public void RefreshScroll() {
        foreach (GameObject oldItem in this.geniusItemList) {
            if (oldItem != null) {
                // The null check skips entries whose objects are already gone, so the list can be
                // cleared without error.
                UnityEngine.Object.Destroy(oldItem);
            }
        }
        this.geniusItemList.Clear();
        List<IxdeZo.Data.GeniusInfo> tmpData = new List<IxdeZo.Data.GeniusInfo>();
        
        foreach (IxdeZo.Data.GeniusInfo geniusInfo in User.Me.CurHero.GeniusList) {
            // Entries whose unlockNextLevelHonour is -1 are left out of the grid.
            if ((geniusInfo.unlockNextLevelHonour != -1)) {
                tmpData.Add(geniusInfo);
            }
            
        }
        
        for (int i = 0; (i < tmpData.Count); i++) {
            GameObject geniusItem = UnityEngine.Object.Instantiate(this.geniusItem);
            geniusItem.transform.parent = this.itemParent.transform;
            geniusItem.transform.localScale = new Vector3(1f, 1f, 1f);
            // Four columns 145 units apart, starting at x -212 and y 305. For example, i = 5 gives
            // column 1 and row 1, so the item sits at (-67, 160).
            geniusItem.transform.localPosition = new Vector3((-212f + (145f * (i % 4))), (305f - (145f * (i / 4))), 0f);
            geniusItem.GetComponent<OptionalRequestGeniusItemUI>().InitItem(tmpData[i].Id);
            this.geniusItemList.Add(geniusItem);
        }
        // With no qualifying entries the empty notice is shown instead of a grid.
        if ((this.geniusItemList.Count == 0)) {
            this.emptyInfo.SetActive(true);
        }
        else {
            this.emptyInfo.SetActive(false);
        }
    }
}
}
