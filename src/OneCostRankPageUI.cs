/*
 * Shows a server spending ranking with two scroll lists, one of reward tiers and one of ranked
 * players, plus the viewer's own rank and amount. SetActivityInfo asks ConsumeRankManager for the
 * ranking, and RefreshUI rebuilds both lists from that manager's stored lists. Each list is
 * wrapped in per-row loop data and handed to a LoopScrollView. The view also gets a callback that
 * binds one row's data to the widget showing it.
 */
using System.Collections.Generic;
using UnityEngine;
using FensaVel.UI;
using FensaVel;
using XLua;
using IxdeZo.Data;

public class OneCostRankPageUI : FensaVel.UI.BaseSecondPage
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

	void Awake()
	{
		LoadContent();
        this.ActivityTips = "1.  The Server Spending rankings refresh every ten minutes. \r\n2. Spend Gems to increase your rank, and receive amazing rewards.";
    }

	public override void SetActivityInfo(IxdeZo.Data.ActivityInfo activity)
	{
		base.SetActivityInfo(activity);
		// Runs after the base call has stored the activity; the refresh methods later read the
		// manager's properties rather than anything returned here.
		Singleton<IxdeZo.Data.ConsumeRankManager>.Instance.GetOneCostRank();
	}
	public void LoadContent()
	{	
		this.rewardBg = MMUIHelper.FindDeepChild<UISprite>(this.gameObject, "rewardBg");
		this.rankBg = MMUIHelper.FindDeepChild<UISprite>(this.gameObject, "rankBg");
		this.rewardScrollView = MMUIHelper.FindDeepChild<LoopScrollView>(this.gameObject, "rewardScrollView");
		this.rankScrollView = MMUIHelper.FindDeepChild<LoopScrollView>(this.gameObject, "rankScrollView");
		
		// myRankBg must be resolved before the two labels, because they are searched for only
		// beneath it.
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
		rankList = ConsumeRankManager.Instance.OneCostRankRewardInfo;
		// The background grows 47 units per reward tier on a 37 base and is capped at 578. For
		// example, 5 tiers give 37 + 235 = 272, while 12 tiers would give 601 and are clamped to
		// 578.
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
		// The cast holds only because RefreshRankReward fills rewardScrollView with nothing but
		// ActivityRankRewardItemUI.RankLoopData.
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
		rankList = ConsumeRankManager.Instance.OneCostRankInfo;

		// A rank of zero or below counts as unranked and shows fixed text instead of a number.
		if (Singleton<ConsumeRankManager>.Instance.MyOneCostPowerRank <= 0)
		{
			this.label_rank.text = "未上榜";
		}
		else
		{
			// The rank number is wrapped in NGUI color markup; [-] ends the color, so the text
			// around it keeps its default color.
			this.label_rank.text = string.Format("第[6DF144FF]{0}[-]名", Singleton<ConsumeRankManager>.Instance.MyOneCostPowerRank.ToString());
		}
        
        this.label_purchase.text = Singleton<IxdeZo.Data.ConsumeRankManager>.Instance.MyOneCostNum.ToString();
        // Unlike the reward background, this height stays fixed whatever the number of ranked
        // rows.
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
		// Same rule as the reward callback: RefreshRank fills rankScrollView only with
		// PurchaseRankItemUI.RankLoopData, so this cast matches.
		PurchaseRankItemUI.RankLoopData data = (PurchaseRankItemUI.RankLoopData)itemData;
		PurchaseRankItemUI go = heroData.widget.GetComponent<PurchaseRankItemUI>();
		go.SetPvpInfo(data.TheRankReward);
	}

}
