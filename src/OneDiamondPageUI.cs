/*
 * Lists every detail entry of one activity in a LoopScrollView; the activity is chosen by the
 * inspector-assigned _activityModel. RefreshActivity copies that activity's details from
 * EDActivityManager and sorts them with ActivityDetailComparer. It then wraps each one as
 * ActivityItemData and resets contentPanel. The panel's callback binds each row to its
 * SingleActivityItemUI.
 */
using System.Collections.Generic;
using IxdeZo.Data;
using IxdeZo.UI;
using FensaVel.UI;
using UnityEngine;
using FensaVel;
using XLua;

public class OneDiamondPageUI : FensaVel.UI.BaseSecondPage
{
	[SerializeField]
	ActivityModel _activityModel;
	private UITexture announcement;
	private LoopScrollView contentPanel;

	private void LoadContent()
	{
		this.announcement = MMUIHelper.FindDeepChild<UITexture>(this.gameObject, "announcement");
		this.contentPanel = MMUIHelper.FindDeepChild<LoopScrollView>(this.gameObject, "contentPanel");
        this.label_timecount = MMUIHelper.FindDeepChild<UILabel>(this.gameObject, "label_timecount");
	}

	public void Awake()
	{
		LoadContent();
        base.ActivityTips = "1. Receive rewards when a single stored value amount is high enough. \r\n2. Rewards can be earned repeatedly.";
    }

    public override void RefreshUI()
    {
        this.RefreshActivity();
    }

    public void RefreshActivity()
	{
		List<LoopItemData> activityItemList = new List<LoopItemData>();
		List<ActivityDetailInfo> activityList = new List<ActivityDetailInfo>();
		// The values are copied into a list so they can be sorted; the comparer, not the
		// dictionary, decides the display order.
		foreach (var item in EDActivityManager.Instance.GetActivity(_activityModel).DetailDic.Values)
		{
			activityList.Add(item);
		}
		activityList.Sort(new ActivityDetailComparer<IxdeZo.Data.ActivityDetailInfo>());
		for (int i = 0; i < activityList.Count; i++)
		{
			SingleActivityItemUI.ActivityItemData dat = new SingleActivityItemUI.ActivityItemData(activityList[i]);
			activityItemList.Add(dat);
		}

		this.contentPanel.CommonInitOrReset(activityItemList, OnInitOneDiamondData);
	}

    private void OnInitOneDiamondData(LoopItemObject activity, LoopItemData itemData)
    {
        // The cast holds because RefreshActivity puts only SingleActivityItemUI.ActivityItemData
        // into contentPanel.
        var data = (SingleActivityItemUI.ActivityItemData)itemData;
        var uiItem = activity.widget.GetComponent<SingleActivityItemUI>();
        uiItem.SetThisActivity(data.thisActivityDetail);

    }
    
}
