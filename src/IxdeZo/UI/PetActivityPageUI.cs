/*
 * Drives the pet ranking activity page. It reads activity, score, price and ranking data from the
 * PetActivityManager and EDActivityManager singletons and writes them into widgets found by name
 * under the page. Awake looks up the widgets, subscribes EventHandler to "Data" messages and wires
 * the two draw buttons, so LoadContent has to run before any refresh. Each time the page is
 * enabled it hides the rank list and requests the ranking. The "getPetActivityRank" message then
 * shows and fills that list, while "PetActivityChest" redraws the chest progress and the rest of
 * the page. Draw buttons go through GeniusStoreManager.ShakeHand before reaching the manager's
 * purchase calls.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using IxdeZo.Data;
using FensaVel.UI;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using XLua;

namespace IxdeZo.UI
{
	[Hotfix]
	[LuaCallCSharp]
	public class PetActivityPageUI : BaseSecondPage
	{
		private UISprite rewardBg;

		private UISprite rankBg;

		private LoopScrollView rewardScrollView;

		private LoopScrollView rankScrollView;

		private GameObject myRankBg;

		private GameObject btn_tence;

		private GameObject btn_once;

		private UILabel label_rank;

		private UISprite fullFillSprite;

		private UILabel label_score;

		private GameObject diamond_pic;

		private UILabel label_tencePrice;

		private UILabel label_oncePrice;

		private UISprite backSprite;

		/// <summary>
		/// Kept between refreshes: RefreshUI changes it only when the activity model check passes,
		/// and otherwise reuses the last value.
		/// </summary>
		private int activityVersion;

		/// <summary>
		/// Chest widgets assigned in the inspector; each one's Id must be a key in the activity's
		/// DetailDic, or the lookup in RefreshChest throws.
		/// </summary>
		[SerializeField]
		private ActivityChestHelper[] chests;

		private List<GameObject> RankRewardList = new List<GameObject>();

		public PetActivityPageUI()
		{
		}

		public void Register(string type)
		{
			Singleton<MessageManager>.Instance.AddListener(new MessageDelegate(EventHandler), type);
		}

		public void Obsolete()
		{
		}

		public void EventHandler(string key, Hashtable hash)
		{
			// Both branches need the page active and the EDActivityPopup window open, so messages
			// that arrive while the page is hidden are dropped.
			if (gameObject.activeSelf && key == "getPetActivityRank" && Singleton<MMUIManager>.Instance.IsWindowOpen("EDActivityPopup"))
			{
				// Re-shows the list hidden in OnEnable, now that ranking data has arrived.
				rankScrollView.gameObject.SetActive(true);
				RefreshRank();
			}
			if (gameObject.activeSelf && key == "PetActivityChest" && Singleton<MMUIManager>.Instance.IsWindowOpen("EDActivityPopup"))
			{
				RefreshChest();
				RefreshUI();
			}
		}

		private void OnEnable()
		{
			// Stays hidden until the rank message reaches EventHandler, so old rows are not shown
			// while the request is pending.
			rankScrollView.gameObject.SetActive(false);
			Singleton<PetActivityManager>.Instance.GetPetActivityRank();
		}

		public override void RefreshUI()
		{
			// The version is updated only while the pet ranking model passes the check; a version
			// of zero or less skips the whole layout block below.
			if (Singleton<EDActivityManager>.Instance.CheckActivityModel(ActivityModel.宠物排行榜))
			{
				activityVersion = Singleton<PetActivityManager>.Instance.ActivityTypeId;
			}
			if (activityVersion > 0)
			{
				ActivityInfo activity = Singleton<EDActivityManager>.Instance.GetActivity(ActivityModel.宠物排行榜);
				// The background sprite name carries the version; for example, version 2 gives
				// "4.6.1_a_2".
				backSprite.spriteName = "4.6.1_a_" + activityVersion.ToString();
				if (activityVersion == 1)
				{
					// Version 1 only moves the countdown label and leaves its text as it was.
					label_timecount.transform.localPosition = new Vector3(-202f, 29f, 0f);
				}
				else if (activityVersion == 2)
				{
					label_timecount.transform.localPosition = new Vector3(53f, 153f, 0f);
					// Shows the date range with the end moved back one day; for example, BeginDate
					// 03.01 and EndDate 03.08 display as 03.01-03.07.
					label_timecount.text = activity.BeginDate.ToString("MM.dd") + "-" + activity.EndDate.AddDays(-1d).ToString("MM.dd");
				}
				else if (activityVersion == 3)
				{
					label_timecount.transform.localPosition = new Vector3(-202f, 33f, 0f);
					label_timecount.text = activity.BeginDate.ToString("MM.dd") + "-" + activity.EndDate.AddDays(-1d).ToString("MM.dd");
				}
			}
			// A free draw hides the diamond icon and shows a localized label in place of the
			// single-draw price; the ten-draw price is shown either way.
			diamond_pic.SetActive(!Singleton<PetActivityManager>.Instance.IsDrawingFree);
			if (Singleton<PetActivityManager>.Instance.IsDrawingFree)
			{
				label_oncePrice.text = LocalizationHelper.FormatString("LOCAL_TEXT_CS_33");
			}
			else
			{
				label_oncePrice.text = Singleton<PetActivityManager>.Instance.OncePrice.ToString();
			}
			label_tencePrice.text = Singleton<PetActivityManager>.Instance.TencePrice.ToString();
			RefreshChest();
			RefreshRankReward();
		}

		private void Awake()
		{
			LoadContent();
			Register("Data");
			UIEventListener.Get(btn_tence).onClick = new UIEventListener.VoidDelegate(PurchaseTenceShankehand);
			UIEventListener.Get(btn_once).onClick = new UIEventListener.VoidDelegate(PurchaseOnceShankehand);
			ActivityTips = LocalizationHelper.FormatString("LOCAL_TEXT_CS_474");
		}

		public void LoadContent()
		{
			rewardBg = MMUIHelper.FindDeepChild<UISprite>(gameObject, "rewardBg");
			rankBg = MMUIHelper.FindDeepChild<UISprite>(gameObject, "rankBg");
			rewardScrollView = MMUIHelper.FindDeepChild<LoopScrollView>(gameObject, "rewardScrollView");
			rankScrollView = MMUIHelper.FindDeepChild<LoopScrollView>(gameObject, "rankScrollView");
			myRankBg = MMUIHelper.FindDeepChild(gameObject, "myRankBg").gameObject;
			label_rank = MMUIHelper.FindDeepChild<UILabel>(myRankBg, "label_rank");
			btn_tence = MMUIHelper.FindDeepChild(gameObject, "btn_tence").gameObject;
			btn_once = MMUIHelper.FindDeepChild(gameObject, "btn_once").gameObject;
			fullFillSprite = MMUIHelper.FindDeepChild<UISprite>(gameObject, "fullFillSprite");
			label_timecount = MMUIHelper.FindDeepChild<UILabel>(gameObject, "label_timecount");
			label_score = MMUIHelper.FindDeepChild<UILabel>(gameObject, "label_score");
			diamond_pic = MMUIHelper.FindDeepChild(gameObject, "diamond_pic").gameObject;
			label_tencePrice = MMUIHelper.FindDeepChild<UILabel>(gameObject, "label_tencePrice");
			label_oncePrice = MMUIHelper.FindDeepChild<UILabel>(gameObject, "label_oncePrice");
			backSprite = MMUIHelper.FindDeepChild<UISprite>(gameObject, "backTexture");
		}

		/// <summary>
		/// Passes each chest its detail, then turns the total score into a fill amount for a bar
		/// split into Count + 1 equal steps. The last enumerated detail with status
		/// COMPLETE_BUT_NOT_RECEIVED sets the completed id and target. Progress inside the next
		/// step is the score gained past that target divided by the gap to detail completedId + 1,
		/// so ids are expected to be consecutive keys. Example: three details at 100, 200 and 300,
		/// detail 1 completed, score 150. The step is 0.25, the span is 100, progress is 0.5, and
		/// the fill is 0.25 + 0.125 = 0.375.
		/// </summary>
		public void RefreshChest()
		{
			ActivityInfo activity = Singleton<EDActivityManager>.Instance.GetActivity(ActivityModel.宠物排行榜);
			foreach (ActivityChestHelper chest in chests)
			{
				chest.SetChestInfo(activity.DetailDic[chest.Id]);
			}
			// Zero means no detail is waiting to be claimed, so the next target is read from key 1
			// with a completed target of 0.
			int completedId = 0;
			float completedTarget = 0f;
			float lastTarget = 0f;
			float nextTarget = 0f;
			foreach (ActivityDetailInfo detail in activity.DetailDic.Values)
			{
				if (detail.Status == ActivityDetailStatus.COMPLETE_BUT_NOT_RECEIVED)
				{
					completedTarget = detail.TargetValue;
					completedId = detail.DetailId;
				}
				lastTarget = detail.TargetValue;
			}
			// When the completed target equals the last one there is no next detail, and progress
			// is forced to 1 below.
			if (completedTarget < lastTarget)
			{
				nextTarget = activity.DetailDic[completedId + 1].TargetValue;
			}
			float span = nextTarget - completedTarget;
			float gained = (int)Singleton<PetActivityManager>.Instance.AllScore - completedTarget;
			float progress = completedTarget < lastTarget ? gained / span : 1f;
			float step = 1f / (activity.DetailDic.Count + 1);
			float fill = step * completedId + progress * step;
			// Clamped because a score past the next target makes progress exceed 1.
			fullFillSprite.fillAmount = fill > 1f ? 1f : fill;
			label_score.text = Singleton<PetActivityManager>.Instance.AllScore.ToString();
		}

		private void PurchaseOnceShankehand(GameObject btn)
		{
			// The draw method is handed to ShakeHand as its callback, together with the clicked
			// button.
			Singleton<GeniusStoreManager>.Instance.ShakeHand(new GeniusStoreManager.DrawingHandler(PurchaseOnce), btn);
		}

		private void PurchaseTenceShankehand(GameObject btn)
		{
			Singleton<GeniusStoreManager>.Instance.ShakeHand(new GeniusStoreManager.DrawingHandler(PurchaseTence), btn);
		}

		private void PurchaseOnce(GameObject btn)
		{
			Singleton<PetActivityManager>.Instance.PurchaseOnce();
		}

		private void PurchaseTence(GameObject btn)
		{
			Singleton<PetActivityManager>.Instance.PurchaseTence();
		}

		public void RefreshRankReward()
		{
			List<LoopItemData> items = new List<LoopItemData>();
			List<PetRankRewardInfo> rankRewards = Singleton<PetActivityManager>.Instance.RankRewardList;
			// The background grows by 47 per reward on top of 37 and stops at 168: two rewards
			// give 131, while three give 178, which is clamped to 168.
			int height = 37 + rankRewards.Count * 47;
			rewardBg.height = height >= 168 ? 168 : height;
			for (int i = 0; i < rankRewards.Count; i++)
			{
				items.Add(new ActivityRankRewardItemUI.RankLoopData(rankRewards[i]));
			}
			// The scroll view calls OnInitRankRewardData to bind each item to its widget.
			rewardScrollView.CommonInitOrReset(items, new LoopScrollView.ItemInitDelegate(OnInitRankRewardData));
		}

		private void OnInitRankRewardData(LoopItemObject heroData, LoopItemData itemData)
		{
			// The cast relies on RefreshRankReward filling the list with RankLoopData only.
			ActivityRankRewardItemUI.RankLoopData data = itemData as ActivityRankRewardItemUI.RankLoopData;
			ActivityRankRewardItemUI itemUI = heroData.widget.GetComponent<ActivityRankRewardItemUI>();
			itemUI.SetRankReward(data.TheRankReward);
		}

		public void RefreshRank()
		{
			List<LoopItemData> items = new List<LoopItemData>();
			List<PetActivityRankInfo> ranks = Singleton<PetActivityManager>.Instance.PetActivityScoreRank;
			// The rank is wrapped in colour markup before formatting; a rank of zero or less then
			// replaces the whole text with a different localized string.
			label_rank.text = LocalizationHelper.FormatString("LOCAL_TEXT_CS_5", "[6DF144FF]" + Singleton<PetActivityManager>.Instance.MyRank.ToString() + "[-]");
			if (Singleton<PetActivityManager>.Instance.MyRank <= 0)
			{
				label_rank.text = LocalizationHelper.FormatString("LOCAL_TEXT_CS_34");
			}
			// Unlike the reward panel, the rank panel always uses the full 168 height.
			rankBg.height = 168;
			for (int i = 0; i < ranks.Count; i++)
			{
				items.Add(new PetActivityRankUI.RankLoopData(ranks[i]));
			}
			rankScrollView.CommonInitOrReset(items, new LoopScrollView.ItemInitDelegate(OnInitRankData));
			label_score.text = Singleton<PetActivityManager>.Instance.AllScore.ToString();
		}

		private void OnInitRankData(LoopItemObject heroData, LoopItemData itemData)
		{
			PetActivityRankUI.RankLoopData data = itemData as PetActivityRankUI.RankLoopData;
			PetActivityRankUI rankUI = heroData.widget.GetComponent<PetActivityRankUI>();
			rankUI.SetPvpInfo(data.TheRankReward);
		}
	}
}
