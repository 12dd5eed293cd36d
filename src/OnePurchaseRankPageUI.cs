/*
 * Shows the single stored-value ranking: a scroll list of reward tiers, a scroll list of ranked
 * players, and the viewer's own rank and stored amount. SetActivityInfo asks PurchaseRankManager
 * to fetch the ranking. RefreshUI then rebuilds the reward list first and the rank list second,
 * both from that manager's stored lists. Each entry is wrapped as loop data and passed to its
 * LoopScrollView together with a callback. The callback casts the data back and hands it to the
 * row widget.
 */
using System.Collections.Generic;
using IxdeZo.Data;
using FensaVel.UI;
using UnityEngine;
using FensaVel;
using XLua;

public class OnePurchaseRankPageUI : BaseSecondPage
{
	private UISprite rewardBg;
	private UISprite rankBg;
	private LoopScrollView rewardScrollView;
	private LoopScrollView rankScrollView;
	private GameObject myRankBg;
	private UILabel label_purchase;
	private UILabel label_rank;
	private UISprite fullFillSprite;

	private List<GameObject> RankRewardList = new List<GameObject>();

	public override void RefreshUI()
	{
		this.RefreshRankReward();
		this.RefreshRank();
	}

	private void Awake()
	{
		LoadContent();
        this.ActivityTips = "1. The stored value rankings refresh every ten minutes. \r\n2. If your stored value ranking is high enough, you can receive all kinds of rewards.";
    }
	
	public override void SetActivityInfo(ActivityInfo activity)
	{
		base.SetActivityInfo(activity);
        // The base class stores the activity first; the refresh methods read OnePurchaseRank,
        // OnePurchaseRankRewardInfo and the viewer's values from the manager afterwards.
        PurchaseRankManager.Instance.GetOnePurchaseRank();
    }
    public void LoadContent()
	{
		this.rewardBg = MMUIHelper.FindDeepChild<UISprite>(this.gameObject, "rewardBg");
		this.rankBg = MMUIHelper.FindDeepChild<UISprite>(this.gameObject, "rankBg");
		this.rewardScrollView = MMUIHelper.FindDeepChild<LoopScrollView>(this.gameObject, "rewardScrollView");
		this.rankScrollView = MMUIHelper.FindDeepChild<LoopScrollView>(this.gameObject, "rankScrollView");
		
		// The rank and amount labels are looked up beneath myRankBg, so it has to be found before
		// them.
		this.myRankBg = MMUIHelper.FindDeepChild(this.gameObject, "myRankBg").gameObject;
		this.label_rank = MMUIHelper.FindDeepChild<UILabel>(this.myRankBg, "label_rank");
		this.label_purchase = MMUIHelper.FindDeepChild<UILabel>(this.myRankBg, "label_purchase");

		this.fullFillSprite = MMUIHelper.FindDeepChild<UISprite>(this.gameObject, "fullFillSprite");
        this.label_timecount = MMUIHelper.FindDeepChild<UILabel>(this.gameObject, "label_timecount");
	}

	/// <summary>
	/// 刷新排名奖励
	/// </summary>
	public void RefreshRankReward()
	{
		List<LoopItemData> rankItemList = new List<LoopItemData>();
		List<RankRewardInfo> rankList = new List<RankRewardInfo>();
		rankList = IxdeZo.Data.PurchaseRankManager.Instance.OnePurchaseRankRewardInfo;
		// Height is 37 plus 47 per tier, clamped to 578. For example, 11 tiers give 37 + 517 = 554
		// and stay unclamped, while 12 tiers would reach 601 and are cut to 578.
		this.rewardBg.height = 37 + rankList.Count * 47 >= 578 ? 578 : 37 + rankList.Count * 47;
		for (int i = 0; i < rankList.Count; i++)
		{
			ActivityRankRewardItemUI.RankLoopData dat = new ActivityRankRewardItemUI.RankLoopData(rankList[i]);
			rankItemList.Add(dat);
		}
		this.rewardScrollView.CommonInitOrReset(rankItemList, OnInitRankRewardData);
	}

	private void OnInitRankRewardData(LoopItemObject heroData, LoopItemData itemData)
	{
		// Only RankLoopData entries built in RefreshRankReward go into rewardScrollView, which is
		// why this cast matches.
		var data = (ActivityRankRewardItemUI.RankLoopData)itemData;
		var go = heroData.widget.GetComponent<ActivityRankRewardItemUI>();
		go.SetRankReward(data.TheRankReward);
	}

	/// <summary>
	/// 刷新排名
	/// </summary>
	public void RefreshRank()
	{
		List<LoopItemData> rankItemList = new List<LoopItemData>();
		List<BaseRankInfo> rankList = new List<BaseRankInfo>();
		rankList = IxdeZo.Data.PurchaseRankManager.Instance.OnePurchaseRank;

		// Zero or a negative rank means the viewer is not on the list, so fixed text replaces the
		// number.
		if (Singleton<IxdeZo.Data.PurchaseRankManager>.Instance.MyOnePurchaseRank <= 0)
		{
			this.label_rank.text = "未上榜";
		}
		else
		{
			// NGUI color markup tints only the rank number; [-] closes the color.
			this.label_rank.text = string.Format("第[6DF144FF]{0}[-]名", Singleton<IxdeZo.Data.PurchaseRankManager>.Instance.MyOnePurchaseRank.ToString());
		}
        this.label_purchase.text = Singleton<IxdeZo.Data.PurchaseRankManager>.Instance.MyOnePurchaseNum.ToString();
        // Fixed height for the player list, independent of how many ranked entries there are.
        this.rankBg.height = 578;
		for (int i = 0; i < rankList.Count; i++)
		{
			PurchaseRankItemUI.RankLoopData dat = new PurchaseRankItemUI.RankLoopData(rankList[i]);
			rankItemList.Add(dat);
		}
		this.rankScrollView.CommonInitOrReset(rankItemList, OnInitRankData);
	}

	private void OnInitRankData(LoopItemObject heroData, LoopItemData itemData)
	{
		// RefreshRank fills rankScrollView only with PurchaseRankItemUI.RankLoopData, so this cast
		// matches; SetPvpInfo receives that entry's rank record.
		PurchaseRankItemUI.RankLoopData data = (PurchaseRankItemUI.RankLoopData)itemData;
		PurchaseRankItemUI go = heroData.widget.GetComponent<PurchaseRankItemUI>();
		go.SetPvpInfo(data.TheRankReward);
	}
	
}
