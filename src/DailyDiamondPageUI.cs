/*
 * Lists the daily recharge activity's tiers in a loop scroll view. Awake finds the widgets,
 * subscribes EventHandler to the Data channel and loads localized tips. Reward claims and purchase
 * messages then rebuild the list through RefreshUI while the page is active.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using FensaVel.UI;
using IxdeZo.UI;
using IxdeZo.Data;
using XLua;
using IxdeZo;

[XLua.LuaCallCSharp(XLua.GenFlag.No)]
public class DailyDiamondPageUI : BaseSecondPage {

	UITexture announcement;
	LoopScrollView contentPanel;

	public DailyDiamondPageUI() : base() {
	}
	
	public void Register(string type) {
		Singleton<MessageManager>.Instance.AddListener(EventHandler, type);
	}
	public void Obsolete() {
	}
	
	/// <summary>
	/// Any of these four keys (reward claim, or a diamond, month card or ultra card purchase)
	/// triggers a redraw, but only if this object is active.
	/// </summary>
	public void EventHandler(string key, Hashtable hash) {
		switch (key) {
		case "GetActivityReward":
		case "purchaseDiamond":
		case "purchaseMonthCard":
		case "purchaseUltraCard":
			if (this.gameObject.activeSelf) {
				RefreshUI();
			}
			
			break;
		}
	}
	private void LoadContent() {
		announcement = MMUIHelper.FindDeepChild<UITexture>(this.gameObject, "announcement");
		contentPanel = MMUIHelper.FindDeepChild<LoopScrollView>(this.gameObject, "contentPanel");
		label_timecount = MMUIHelper.FindDeepChild<UILabel>(gameObject, "label_timecount");
	}
	public void Awake(){
		LoadContent();
		Register("Data");

		ActivityTips = LocalizationHelper.FormatString("LOCAL_TEXT_CS_460");
	}
	public override void RefreshUI()
	{
		RefreshActivity();
	}

	public void RefreshActivity() {
		var listData = new List<LoopItemData>();
		List<ActivityDetailInfo> rechargeActivities = new List<ActivityDetailInfo>();

		ActivityInfo dailyRecharge = Singleton<EDActivityManager>.Instance.GetActivity(ActivityModel.每日充值);
		
		// Tiers are pulled from the activity's detail dictionary and sorted by
		// ActivityDetailComparer before becoming rows.
		foreach (var pair in dailyRecharge.DetailDic) {
			rechargeActivities.Add(pair.Value);
		}
		
		rechargeActivities.Sort(new ActivityDetailComparer<ActivityDetailInfo>());
		for (int i = 0; i < rechargeActivities.Count; ++i) {
			var castItem = new SingleActivityItemUI.ActivityItemData(rechargeActivities[i]);
			listData.Add (castItem);
		}

		contentPanel.CommonInitOrReset(listData, new LoopScrollView.ItemInitDelegate(OnInitFriendslData));
	}
	
	/// <summary>
	/// Fills one shown row: casts the data to ActivityItemData and passes its detail to the row's
	/// SingleActivityItemUI.
	/// </summary>
	void OnInitFriendslData(LoopItemObject activity, LoopItemData itemData) {
		SingleActivityItemUI.ActivityItemData thisItem = itemData as SingleActivityItemUI.ActivityItemData;
		SingleActivityItemUI activityItem = activity.widget.GetComponent<SingleActivityItemUI>();
		
		activityItem.SetThisActivity(thisItem.thisActivityDetail);
	}

}
