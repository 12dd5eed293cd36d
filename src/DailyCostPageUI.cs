/*
 * Lists the daily spending activity's reward tiers in a loop scroll view and rebuilds the list
 * whenever RefreshUI runs. Awake finds the widgets and subscribes EventHandler to the Data message
 * channel, so later diamond or reward messages redraw the page while it is active.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using FensaVel.UI;
using IxdeZo.UI;
using IxdeZo.Data;
using XLua;

[XLua.LuaCallCSharp(XLua.GenFlag.No)]
public class DailyCostPageUI : BaseSecondPage {

	UITexture announcement;
	LoopScrollView contentPanel;

	public DailyCostPageUI() : base() {
	}

	public void Register(String type) {
		Singleton<MessageManager>.Instance.AddListener(EventHandler, type);
	}
	public void Obsolete() {
	}
	
	/// <summary>
	/// Only Diamond and GetActivityReward cause a redraw, and only when this object is itself
	/// active, so hidden pages skip the work.
	/// </summary>
	public void EventHandler(String key, Hashtable hash) {
		switch (key) {
		case "Diamond":
		case "GetActivityReward":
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

		ActivityTips = "1. Spend daily for handsome rewards. \r\n2. Resets daily.";
	}

	public override void RefreshUI() {
		RefreshActivity ();
	}

	public void RefreshActivity() {
		var listData = new List<LoopItemData>();
		List<ActivityDetailInfo> dailyActivities = new List<ActivityDetailInfo>();

	
		ActivityInfo dailyCost = Singleton<EDActivityManager>.Instance.GetActivity(ActivityModel.每日消费);
		
		// Entries are copied out of the dictionary and sorted with ActivityDetailComparer, so row
		// order comes from the comparer rather than the dictionary.
		foreach (var pair in dailyCost.DetailDic) {
			dailyActivities.Add(pair.Value);
		}
		
		dailyActivities.Sort(new ActivityDetailComparer<ActivityDetailInfo>());			
		for (int i = 0; i < dailyActivities.Count; ++i) {
			var castItem = new SingleActivityItemUI.ActivityItemData(dailyActivities[i]);
			listData.Add (castItem);
		}
		
		contentPanel.CommonInitOrReset(listData, new LoopScrollView.ItemInitDelegate(OnInitFriendslData));
	}
	
	/// <summary>
	/// Scroll view callback for each shown row; it expects ActivityItemData and a
	/// SingleActivityItemUI on the row widget.
	/// </summary>
	void OnInitFriendslData(LoopItemObject activity, LoopItemData itemData) {
		SingleActivityItemUI.ActivityItemData thisItem = itemData as SingleActivityItemUI.ActivityItemData;
		SingleActivityItemUI activityItem = activity.widget.GetComponent<SingleActivityItemUI>();
		
		activityItem.SetThisActivity(thisItem.thisActivityDetail);
	}

}
