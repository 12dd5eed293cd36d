/*
 * Edits the current guild's badge, description, entry rule and required power. Each open calls
 * RefreshUI, which loads the stored values from GuildDataManager.MyCurrentGuildStatus into the
 * widgets and the curBadgeID and curEntryMode fields. The three option buttons change
 * curEntryMode. A "ChooseAnGuildIcon" message on the "Data" channel changes the badge sprite and
 * curBadgeID. Saving first checks the description for forbidden words, then sends all four values
 * through ChangeGuildSetting and closes the window.
 */
using System.Collections;
using System;
using FensaVel.UI;
using UnityEngine;
using IxdeZo;
using IxdeZo.Data;
using IxdeZo.UI;
public class GuildSettingPopupUI : MMUIBaseWindow
{
	private UISprite guildBadgeIcon;
	private UIInput guildDesInput;
	private UIInput guildPowerNeedInput;
	private UILabel nameLabel;
	private GameObject btn_ScanBadge;
	private GameObject btn_acceptAll;
	private GameObject btn_acceptNone;
	private GameObject btn_needPower;
	private GameObject btn_saveSetting;
	private GameObject btn_close;
	/// <summary>
	/// Only the three SetToggle methods write this field, and each keeps it in step with the
	/// visible tick. If the stored EntryTerm matches none of RefreshUI's cases, the field keeps its
	/// previous value.
	/// </summary>
	public TermsOfEntry curEntryMode;
	/// <summary>
	/// Badge IDs 1 to 8 map both ways to the sprite names "5.8_tb_1" to "5.8_tb_8" in EventHandler
	/// and RefreshUI. This value, not the sprite, is what gets saved.
	/// </summary>
	private int curBadgeID = 1;

	
	public override void OnInitialize()
	{
		base.OnInitialize();
		
		this.Register("Data");
		UIEventListener.Get(this.btn_ScanBadge).onClick = new UIEventListener.VoidDelegate(this.OnChooseBadgeBtnClick);
		UIEventListener.Get(this.btn_acceptAll).onClick = new UIEventListener.VoidDelegate(this.SetToggleA);
		UIEventListener.Get(this.btn_acceptNone).onClick = new UIEventListener.VoidDelegate(this.SetToggleB);
		UIEventListener.Get(this.btn_needPower).onClick = new UIEventListener.VoidDelegate(this.SetToggleC);
		UIEventListener.Get(this.btn_saveSetting).onClick = new UIEventListener.VoidDelegate(this.OnSaveSettingBtnClick);
		UIEventListener.Get(this.btn_close).onClick = new UIEventListener.VoidDelegate(this.OnCloseButtonClick);
	}
	
	public override void OnWindowOpen(System.Collections.Hashtable hash, MMUIWindowInfo windowInfoData)
	{
		base.OnWindowOpen(hash, windowInfoData);
		// Reloading on every open discards edits left unsaved when the window was last closed.
		this.RefreshUI();
	}
	
	public override void LoadContent()
	{
		this.guildBadgeIcon = MMUIHelper.FindDeepChild(this.gameObject, "badgeIcon").gameObject.GetComponent<UISprite>();
		this.guildDesInput = MMUIHelper.FindDeepChild(this.gameObject, "inputDes").gameObject.GetComponent<UIInput>();
		this.guildPowerNeedInput = MMUIHelper.FindDeepChild(this.gameObject, "needpowerinput").gameObject.GetComponent<UIInput>();
		this.nameLabel = MMUIHelper.FindDeepChild(this.gameObject, "nameLabel").gameObject.GetComponent<UILabel>();
		this.btn_ScanBadge = MMUIHelper.FindDeepChild(this.gameObject, "btn_chooseBadge").gameObject;
		this.btn_acceptAll = MMUIHelper.FindDeepChild(this.gameObject, "option1").gameObject;
		this.btn_acceptNone = MMUIHelper.FindDeepChild(this.gameObject, "option2").gameObject;
		this.btn_needPower = MMUIHelper.FindDeepChild(this.gameObject, "option3").gameObject;
		this.btn_saveSetting = MMUIHelper.FindDeepChild(this.gameObject, "btn_save").gameObject;
		this.btn_close = MMUIHelper.FindDeepChild(this.gameObject, "btn_close").gameObject;
	}
	
	#region event handler
	
	public void Register(string type)
	{
		MessageManager.Instance.AddListener(this.EventHandler, type);
	}
	
	public void Obsolete()
	{
	}
	
	public void EventHandler(string key, Hashtable hash)
	{
		// Messages are ignored while the window is inactive, so a badge choice made elsewhere does
		// not touch a closed settings window.
		if (!this.gameObject.activeSelf)
		{
			return;
		}
		if (key == "ChooseAnGuildIcon")
		{
			// The sprite takes any name received. Only the eight known names update curBadgeID,
			// for example "5.8_tb_3" gives 3. Any other name leaves the previous ID in place.
			this.guildBadgeIcon.spriteName = hash["newValue"].ToString();
			switch (hash["newValue"].ToString())
			{
			case "5.8_tb_1":
				this.curBadgeID = 1;	
				break;
			case "5.8_tb_2":
				this.curBadgeID = 2;	
				break;
			case "5.8_tb_3":
				this.curBadgeID = 3;	
				break;
			case "5.8_tb_4":
				this.curBadgeID = 4;	
				break;
			case "5.8_tb_5":
				this.curBadgeID = 5;	
				break;
			case "5.8_tb_6":
				this.curBadgeID = 6;	
				break;
			case "5.8_tb_7":
				this.curBadgeID = 7;	
				break;
			case "5.8_tb_8":
				this.curBadgeID = 8;	
				break;
			}
		}

	}
	
	#endregion
	
	#region function
	
	private void OnCloseButtonClick(GameObject btn)
	{
		MMUIManager.Instance.CloseWindow("GuildSettingPopup",null);
	}

	/// <summary>
	/// SetToggleA, SetToggleB and SetToggleC act as one radio group: each turns exactly one "tik"
	/// child on and sets the matching entry mode. They ignore their argument, so RefreshUI can pass
	/// any object.
	/// </summary>
	private void SetToggleA(GameObject btn)
	{
		this.btn_acceptAll.transform.FindChild("tik").gameObject.SetActive(true);
		this.btn_acceptNone.transform.FindChild("tik").gameObject.SetActive(false);
		this.btn_needPower.transform.FindChild("tik").gameObject.SetActive(false);
		this.curEntryMode = TermsOfEntry.ReceiveAll;
	}
	
	private void SetToggleB(GameObject btn)
	{
		this.btn_acceptAll.transform.FindChild("tik").gameObject.SetActive(false);
		this.btn_acceptNone.transform.FindChild("tik").gameObject.SetActive(true);
		this.btn_needPower.transform.FindChild("tik").gameObject.SetActive(false);
		this.curEntryMode = TermsOfEntry.ReceiveNone;
	}
	
	private void SetToggleC(GameObject btn)
	{
		this.btn_acceptAll.transform.FindChild("tik").gameObject.SetActive(false);
		this.btn_acceptNone.transform.FindChild("tik").gameObject.SetActive(false);
		this.btn_needPower.transform.FindChild("tik").gameObject.SetActive(true);
		this.curEntryMode = TermsOfEntry.NeedPower;
	}
	
	private void OnSaveSettingBtnClick(GameObject btn)
	{
		// The description and power are read from the inputs' labels, which RefreshUI also writes.
		string des = this.guildDesInput.label.text;
		TermsOfEntry entryMode = this.curEntryMode;
		// An empty or non-numeric field, or a value outside the int range, is sent as 0.
		int needPower;
		int.TryParse(this.guildPowerNeedInput.label.text, out needPower);
		
		// Only the description is checked. A match shows LOCAL_TEXT_CS_591, sends nothing, and
		// leaves the window open with the edits.
		if (RandomNameManager.Instance.IsNameContainForbiddenWord(des))
		{
			MessageHelper.ShowShortMessage(LocalizationHelper.FormatString("LOCAL_TEXT_CS_591"));		
			return;
		}
		GuildDataManager.Instance.ChangeGuildSetting(this.curBadgeID, entryMode, needPower, des);
		// The window closes right after ChangeGuildSetting returns.
		MMUIManager.Instance.CloseWindow("GuildSettingPopup");
	}
	
	private void OnChooseBadgeBtnClick(GameObject btn)
	{
		// EventHandler applies any "ChooseAnGuildIcon" message received while this window is still
		// active.
		MMUIManager.Instance.OpenWindow("ChooseGuildBadgePopup");
	}
	
	private void RefreshUI()
	{
		// 刷新公会icon
		this.curBadgeID = GuildDataManager.Instance.MyCurrentGuildStatus.BasicGuildData.GuildIconID;
		// An ID outside 1 to 8 leaves the badge sprite as it was, while curBadgeID keeps that ID
		// and would be saved unchanged.
		switch (this.curBadgeID)
		{	
		case 1:	
			this.guildBadgeIcon.spriteName = "5.8_tb_1";	
			break;
		case 2:
			this.guildBadgeIcon.spriteName = "5.8_tb_2";	
			break;
		case 3:
			this.guildBadgeIcon.spriteName = "5.8_tb_3";	
			break;
		case 4:
			this.guildBadgeIcon.spriteName = "5.8_tb_4";	
			break;
		case 5:
			this.guildBadgeIcon.spriteName = "5.8_tb_5";	
			break;
		case 6:
			this.guildBadgeIcon.spriteName = "5.8_tb_6";	
			break;
		case 7:
			this.guildBadgeIcon.spriteName = "5.8_tb_7";	
			break;
		case 8:
			this.guildBadgeIcon.spriteName = "5.8_tb_8";	
			break;
		}
		this.nameLabel.text = GuildDataManager.Instance.MyCurrentGuildStatus.BasicGuildData.GuildName;
		
		// 公会规则信息
		// 申请条件
		this.guildPowerNeedInput.label.text = GuildDataManager.Instance.MyCurrentGuildStatus.BasicGuildData.EntryPowerNeeded.ToString();
		// 介绍
		this.guildDesInput.label.text = GuildDataManager.Instance.MyCurrentGuildStatus.GuildDes.ToString();
		// 加入条件
		switch (GuildDataManager.Instance.MyCurrentGuildStatus.BasicGuildData.EntryTerm)
		{
		case TermsOfEntry.NeedPower:
			this.SetToggleC(this.gameObject);
			break;
		case TermsOfEntry.ReceiveAll:
			this.SetToggleA(this.gameObject);
			break;
		case TermsOfEntry.ReceiveNone:
			this.SetToggleB(this.gameObject);
			break;
		}
		
	}
	
	#endregion
}
