/*
 * Shows the whole-server spending ranking page. The page has a scroll list of rank rewards, a
 * scroll list of ranked players, and the player's own rank and spent amount, all read from
 * ConsumeRankManager. RefreshUI rebuilds both lists in turn. Each list is built by wrapping the
 * manager's entries in loop data and handing them to a LoopScrollView, along with a callback that
 * fills each visible row.
 */
using UnityEngine;
using System.Collections.Generic;
using FensaVel.UI;
using IxdeZo.Data;

public class AllCostRankPageUI : BaseSecondPage {

	UISprite rewardBg;
	UISprite rankBg;
	LoopScrollView rewardScrollView;
	LoopScrollView rankScrollView;
	GameObject myRankBg;
	UILabel label_purchase;
	UILabel label_rank;
	UISprite fullFillSprite;

	private List<GameObject> RankRewardList = new List<GameObject>();

	void Awake() {
		LoadContent();
		ActivityTips = "1.  The Server Spending rankings refresh every ten minutes. \r\n2. Spend Gems to increase your rank, and receive amazing rewards.";
	}

	public override void RefreshUI() {
		RefreshRankReward();
		RefreshRank();
	}

	public override void SetActivityInfo (ActivityInfo activity)
	{
		// Asks the manager for the total spending rank before the base class takes the activity.
		Singleton<ConsumeRankManager>.Instance.GetTotalCostRank();
		base.SetActivityInfo (activity);
	}

	public void LoadContent() {
		rewardBg = MMUIHelper.FindDeepChild<UISprite>(gameObject, "rewardBg");
		rankBg = MMUIHelper.FindDeepChild<UISprite>(gameObject, "rankBg");
		rewardScrollView = MMUIHelper.FindDeepChild<LoopScrollView> (gameObject, "rewardScrollView");
		rankScrollView = MMUIHelper.FindDeepChild<LoopScrollView> (gameObject, "rankScrollView");
		myRankBg = MMUIHelper.FindDeepChild (gameObject, "myRankBg").gameObject;
		label_rank = MMUIHelper.FindDeepChild<UILabel>(myRankBg, "label_rank");
		label_purchase = MMUIHelper.FindDeepChild<UILabel> (myRankBg, "label_purchase");

		fullFillSprite = MMUIHelper.FindDeepChild<UISprite> (gameObject, "fullFillSprite");

		label_timecount = MMUIHelper.FindDeepChild<UILabel>(gameObject, "label_timecount");
	}

	public void RefreshRankReward() {
		List<LoopItemData> listData = new List<LoopItemData>();
		List<RankRewardInfo> rankRewardList = new List<RankRewardInfo>();
		rankRewardList = Singleton<ConsumeRankManager>.Instance.TotalCostRewardInfo;


		// The background grows by 47 per reward on a base of 37, capped at 578. For example, 5
		// rewards give 272, while 12 rewards would give 601 and are capped.
		rewardBg.height = 37+rankRewardList.Count*47 >= 578 ? 578 : 37+rankRewardList.Count*47;

		for (int i = 0; i < rankRewardList.Count; i++) {
			listData.Add (new ActivityRankRewardItemUI.RankLoopData(rankRewardList[i]));
		}

		rewardScrollView.CommonInitOrReset(listData, new LoopScrollView.ItemInitDelegate(OnInitRankRewardData));
	}
	/// <summary>
	/// Called by the scroll view for each row it shows. The row's data must be a RankLoopData, and
	/// its widget must carry ActivityRankRewardItemUI.
	/// </summary>
	void OnInitRankRewardData(LoopItemObject heroData, LoopItemData itemData) {
		ActivityRankRewardItemUI.RankLoopData rankLoopData = itemData as ActivityRankRewardItemUI.RankLoopData;
		ActivityRankRewardItemUI rankRewardItem = heroData.widget.GetComponent<ActivityRankRewardItemUI>();

		rankRewardItem.SetRankReward(rankLoopData.TheRankReward);
	}

	public void RefreshRank() {
		List<LoopItemData> listData = new List<LoopItemData>();
		List<BaseRankInfo> rankList = new List<BaseRankInfo>();
		rankList = Singleton<ConsumeRankManager>.Instance.TotalCostRank;

		// A rank of zero or below means the player is not on the board and gets a fixed text.
		// Otherwise the rank number is wrapped in an NGUI colour tag.
		if (Singleton<ConsumeRankManager>.Instance.MyTotalCostRank <= 0) {
			label_rank.text = "未上榜";
		} else {
			label_rank.text = string.Format("第[6DF144FF]{0}[-]名", Singleton<ConsumeRankManager>.Instance.MyTotalCostRank.ToString());
		}

		label_purchase.text = Singleton<ConsumeRankManager>.Instance.MyTotalCostNum.ToString();

		// The rank background is always the full 578, the same value used as the cap for the
		// reward background.
		rankBg.height = 578;

		for (int i = 0; i < rankList.Count; i++) {
			listData.Add (new PurchaseRankItemUI.RankLoopData(rankList[i]));
		}
		
		rankScrollView.CommonInitOrReset(listData, new LoopScrollView.ItemInitDelegate(OnInitRankData));
	}
	void OnInitRankData(LoopItemObject heroData, LoopItemData itemData) {
		PurchaseRankItemUI.RankLoopData rankLoopData = itemData as PurchaseRankItemUI.RankLoopData;
		PurchaseRankItemUI rankItem = heroData.widget.GetComponent<PurchaseRankItemUI>();
		
		rankItem.SetPvpInfo(rankLoopData.TheRankReward);
	}

}
