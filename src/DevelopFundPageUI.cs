/*
 * Shows the growth fund page: a purchase button, a price label, a purchased marker and a loop list
 * of fund tiers from EDActivityManager. Awake wires the button to PurchaseDevelopFund and
 * subscribes to the Data channel. The page does not change right after the click; it redraws when
 * a purchase, reward or level-up message arrives.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using FensaVel.UI;
using IxdeZo;
using IxdeZo.UI;
using IxdeZo.Data;
using FensaVel;
using XLua;

[XLua.LuaCallCSharp(XLua.GenFlag.No)]
public class DevelopFundPageUI : BaseSecondPage {

	UITexture announcement;
	LoopScrollView contentPanel;
	GameObject btn_purchase;
	GameObject label_finishPurchase;
	UILabel label_price;

	public DevelopFundPageUI() : base() {
	}

	public void Register(String type) {
		Singleton<MessageManager>.Instance.AddListener(EventHandler, type);
	}
	public void Obsolete() {
	}
	
	public void EventHandler(String key, Hashtable hash) {
		switch (key) {
		case "GetActivityReward":
		case "PurchaseDevelopFund":
		case "LevelUp":
				// Redraws only when this page is active and the EDActivityPopup window is open.
				if (this.gameObject.activeSelf && Singleton<MMUIManager>.Instance.IsWindowOpen("EDActivityPopup")) {
				RefreshUI();
			}
			
			break;
		}
	}
	private void LoadContent() {
		announcement = MMUIHelper.FindDeepChild<UITexture>(this.gameObject, "announcement");
		contentPanel = MMUIHelper.FindDeepChild<LoopScrollView>(this.gameObject, "contentPanel");
		label_timecount = MMUIHelper.FindDeepChild<UILabel>(gameObject, "label_timecount");
		btn_purchase = MMUIHelper.FindDeepChild(gameObject, "btn_purchase").gameObject;
		label_price = MMUIHelper.FindDeepChild<UILabel>(gameObject, "label_price");
		label_finishPurchase = MMUIHelper.FindDeepChild(gameObject, "label_finishPurchase").gameObject;
	}
	public void Awake(){
		LoadContent();
		Register("Data");

		// The click only sends the purchase request; the button and marker change once RefreshUI
		// runs again.
		UIEventListener.Get(btn_purchase).onClick = (GameObject go) => {
			Singleton<EDActivityManager>.Instance.PurchaseDevelopFund();
		};

		ActivityTips = LocalizationHelper.FormatString("LOCAL_TEXT_CS_461");
	}

	public override void RefreshUI() {
		// The button and marker are opposite states of IsFundPurchase, so exactly one of them
		// shows.
		btn_purchase.SetActive(!Singleton<EDActivityManager>.Instance.IsFundPurchase);
		label_finishPurchase.SetActive(Singleton<EDActivityManager>.Instance.IsFundPurchase);
		label_price.text = Singleton<EDActivityManager>.Instance.FundPrice.ToString();
		RefreshActivity ();
	}

	public void RefreshActivity() {
		var listData = new List<LoopItemData>();
		List<ActivityDetailInfo> fundActivities = new List<ActivityDetailInfo>();

		ActivityInfo dailyActivity = Singleton<EDActivityManager>.Instance.GetActivity(ActivityModel.成长基金);

		
		// Tiers come from the 成长基金 activity's dictionary and are sorted by ActivityDetailComparer
		// before being wrapped as rows.
		foreach (var pair in dailyActivity.DetailDic) {
			fundActivities.Add(pair.Value);
		}
		
		fundActivities.Sort(new ActivityDetailComparer<ActivityDetailInfo>());			
		for (int i = 0; i < fundActivities.Count; ++i) {
			var castItem = new SingleActivityItemUI.ActivityItemData(fundActivities[i]);
			listData.Add (castItem);
		}
		
		contentPanel.CommonInitOrReset(listData, new LoopScrollView.ItemInitDelegate(OnInitFriendslData));
	}
	
	/// <summary>
	/// Fills each shown row with its ActivityDetailInfo via SingleActivityItemUI.
	/// </summary>
	void OnInitFriendslData(LoopItemObject activity, LoopItemData itemData) {
		SingleActivityItemUI.ActivityItemData thisItem = itemData as SingleActivityItemUI.ActivityItemData;
		SingleActivityItemUI activityItem = activity.widget.GetComponent<SingleActivityItemUI>();
		
		activityItem.SetThisActivity(thisItem.thisActivityDetail);
	}
}
