/*
 * Shows a popup about the sender of one chat line and lets the viewer block or ban that sender.
 * LoadContent finds the child widgets and buttons, OnInitialize wires the three buttons and
 * listens for "Data" messages, and OnWindowOpen keeps the ChatLineData passed under "chatData" and
 * fills the labels through InitPopup. The block and ban handlers act on that kept line, so a
 * window open must set it before either button is clicked.
 */
using UnityEngine;
using System;
using System.Collections;
using IxdeZo;
using IxdeZo.Data;
using IxdeZo.UI;
using FensaVel.UI;

public class ChatterInfoPopupUI : MMUIBaseWindow {

	private GameObject closeBtn;
	private GameObject putBlackBtn;
	private GameObject banBtn;

	private UISprite headIcon;
	private UISprite headLine;
	private UILabel nameLabel;
	private UILabel lvlLabel;
	private UILabel heroTypeLabel;
	private UILabel powerLabel;

	private IxdeZo.Data.ChatLineData thisChatData;


	public override void OnInitialize()
	{
		base.OnInitialize();
		Register("Data");
		// closeBtn and the other buttons are assigned only in LoadContent, so LoadContent has to
		// run before this method.
		UIEventListener.Get(closeBtn).onClick = OnCloseButtonClick;
		UIEventListener.Get(putBlackBtn).onClick = OnPutBlackButtonClick;
		UIEventListener.Get(banBtn).onClick = OnBanButtonClick;
	}

	public override void OnWindowOpen (Hashtable hash, MMUIWindowInfo windowInfoData)
	{
		base.OnWindowOpen (hash, windowInfoData);
		// The opener is expected to pass the chat line under the key "chatData".
		IxdeZo.Data.ChatLineData data = hash["chatData"] as IxdeZo.Data.ChatLineData;
		this.thisChatData = data;
		InitPopup(data);
	}

	public override void LoadContent()
	{
		headIcon = MMUIHelper.FindDeepChild(gameObject, "headIcon").gameObject.GetComponent<UISprite>();
		nameLabel = MMUIHelper.FindDeepChild(gameObject, "label_name").gameObject.GetComponent<UILabel>();
		lvlLabel = MMUIHelper.FindDeepChild(gameObject, "label_level").gameObject.GetComponent<UILabel>();
		heroTypeLabel = MMUIHelper.FindDeepChild(gameObject, "label_heroType").gameObject.GetComponent<UILabel>();
		powerLabel = MMUIHelper.FindDeepChild(gameObject, "label_power").gameObject.GetComponent<UILabel>();

		closeBtn = MMUIHelper.FindDeepChild(gameObject,"btn_close").gameObject;
		putBlackBtn = MMUIHelper.FindDeepChild(gameObject, "btn_black").gameObject;
		banBtn = MMUIHelper.FindDeepChild(gameObject, "btn_ban").gameObject;
		headLine = MMUIHelper.FindDeepChild(gameObject, "headLine").gameObject.GetComponent<UISprite>();
	}

    public void Register(string type)
    {
        MessageManager.Instance.AddListener(EventHandler, type);
    }

    public void Obsolete()
    {
        
    }

	public void EventHandler(string key, Hashtable hash)
    {
        if (gameObject.activeSelf)
        {

        }
    }

	private void OnCloseButtonClick(GameObject btn)
	{
		MMUIManager.Instance.CloseWindow("ChatterInfoPopup");
	}

	private void OnPutBlackButtonClick(GameObject btn){
		ChatRoomDataManager.Instance.AddToBlackList(thisChatData.SenderUUID, thisChatData.SenderName, thisChatData.SenderHeroType);
		MessageHelper.ShowShortMessage(LocalizationHelper.FormatString("LOCAL_TEXT_CS_508"));
	}

	private void OnBanButtonClick(GameObject btn){
		// Ordinary chatters get a notice and nothing is sent. InitPopup already hides this button
		// unless the user is an admin outside a guild room.
		if (ChatRoomDataManager.Instance.MyAuthor == ChatterAuthor.normal) {
			MessageHelper.ShowShortMessage(LocalizationHelper.FormatString("LOCAL_TEXT_CS_509"));
			return;
		}
		ChatRoomDataManager.Instance.BanAPlayer(thisChatData.SenderUUID);
	}

	public void InitPopup(IxdeZo.Data.ChatLineData data){

		// Hero types not listed here leave the head sprite as it was from the previous open.
		switch(data.SenderHeroType)
		{
		case HeroType.Archer:
			headIcon.spriteName = "ding_2_3";
			break;
		case HeroType.Warrior:
			headIcon.spriteName = "ding_2_2";
			break;
		case HeroType.Mage:
			headIcon.spriteName = "ding_2_4";
			break;
		case HeroType.Knight:
			headIcon.spriteName = "ding_2_1";
			break;
		}

		heroTypeLabel.text = LocalizationHelper.FormatString("LOCAL_TEXT_CS_88", IxdeZo.UI.HeroUIUtil.GetHeroTypeDes(data.SenderHeroType,1));
		nameLabel.text = data.SenderName;
		// Level and power are cleared on every open, so values from an earlier sender never
		// remain.
		lvlLabel.text = string.Empty;
		powerLabel.text = string.Empty;

		putBlackBtn.SetActive(true);
		// The ban button starts hidden on each open and is shown only to an admin outside a guild
		// room.
		banBtn.SetActive(false);

		if (ChatRoomDataManager.Instance.MyAuthor == ChatterAuthor.admin && !ChatRoomDataManager.Instance.isInGuildRoom) {
			banBtn.SetActive(true);
		}
	}
}
