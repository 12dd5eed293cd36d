/*
 * Shows the total-purchase ranking with two scroll views, one for the reward tiers by rank and one
 * for the ranked entries, plus the player's own rank and purchase total. SetActivityInfo asks
 * PurchaseRankManager for the ranking, and RefreshUI builds both lists from that manager's stored
 * properties. Unlike the other pages, this one subscribes to no messages.
 */
using System.Collections.Generic;
using UnityEngine;
using IxdeZo.Data;
using FensaVel.UI;

public class TotalPurchaseRankPageUI : BaseSecondPage {

        private UISprite rewardBg;
        private UISprite rankBg;
        private LoopScrollView rewardScrollView;
        private LoopScrollView rankScrollView;

        private GameObject myRankBg;
        private UILabel label_purchase;
        private UILabel label_rank;
        private List<GameObject> RankRewardList = new List<GameObject>();

        private UISprite fullFillSprite;
        public TotalPurchaseRankPageUI() { }

        public override void RefreshUI() {
            RefreshRankReward();
            RefreshRank();
        }
        void Awake() {
            LoadContent();
            // These tips are a fixed English string and not a localization key.
            ActivityTips = "1. The stored value rankings refresh every ten minutes. \r\n" +
                           "2. If your stored value ranking is high enough, you can receive all kinds of rewards.";
        }
        public override void SetActivityInfo(ActivityInfo activity) {
            base.SetActivityInfo(activity);
            // RefreshUI reads the manager's properties, so it shows whatever the manager holds at
            // the moment it runs.
            Singleton<PurchaseRankManager>.Instance.GetTotalPurchaseRank();
        }
        public void LoadContent() {
            rewardBg = MMUIHelper.FindDeepChild<UISprite>(this.gameObject, "rewardBg");
            rankBg = MMUIHelper.FindDeepChild<UISprite>(this.gameObject, "rankBg");
            rewardScrollView = MMUIHelper.FindDeepChild<LoopScrollView>(this.gameObject, "rewardScrollView");
            rankScrollView = MMUIHelper.FindDeepChild<LoopScrollView>(this.gameObject, "rankScrollView");
            
            myRankBg = MMUIHelper.FindDeepChild(this.gameObject, "myRankBg").gameObject;
            label_rank = MMUIHelper.FindDeepChild<UILabel>(myRankBg, "label_rank");
            label_purchase = MMUIHelper.FindDeepChild<UILabel>(myRankBg, "label_purchase");
            fullFillSprite = MMUIHelper.FindDeepChild<UISprite>(this.gameObject, "fullFillSprite");
            label_timecount = MMUIHelper.FindDeepChild<UILabel>(this.gameObject, "label_timecount");
        }

        public void RefreshRankReward() {
            List<LoopItemData> dataList = new List<LoopItemData>();
            List<RankRewardInfo> rankReward = new List<RankRewardInfo>();

            // Replaces the empty list created above with the manager's list.
            rankReward = Singleton<PurchaseRankManager>.Instance.TotalPurchaseRankRewardInfo;

            // 37 plus 47 per tier, capped at 578: 5 tiers give 37 + 235 = 272, 11 give 554, and
            // from 12 tiers (37 + 564 = 601) the height stays at 578.
            rewardBg.height = 37 + rankReward.Count * 47 >= 578 ? 578 : 37 + rankReward.Count * 47;

            for (int i = 0; i < rankReward.Count; i++) {
                dataList.Add(new ActivityRankRewardItemUI.RankLoopData(rankReward[i]));
            }
            rewardScrollView.CommonInitOrReset(dataList, OnInitRankRewardData);

        }

        void OnInitRankRewardData(LoopItemObject heroData, LoopItemData itemData) {
            var data = itemData as ActivityRankRewardItemUI.RankLoopData;
            ActivityRankRewardItemUI ctrl = heroData.widget.GetComponent<ActivityRankRewardItemUI>();

            ctrl.SetRankReward(data.TheRankReward);

        }
        public void RefreshRank() {
            List<LoopItemData> dataList = new List<LoopItemData>();
            List<BaseRankInfo> rank = new List<BaseRankInfo>();
            rank = Singleton<PurchaseRankManager>.Instance.TotalPurchaseRank;

            // A rank of zero or less shows the fixed text "未上榜"; a positive rank is wrapped in an
            // NGUI color tag, which [-] closes.
            if(Singleton<PurchaseRankManager>.Instance.MyTotalPurchaseRank <= 0) {
            label_rank.text = "未上榜";
            } else {
                label_rank.text = string.Format("第[6DF144FF]{0}[-]名", Singleton<PurchaseRankManager>.Instance.MyTotalPurchaseRank.ToString());
            }
            label_purchase.text = Singleton<PurchaseRankManager>.Instance.MyTotalPurchaseNum.ToString();

            // The rank background always uses the full 578 height, the same value that caps the
            // reward background.
            rankBg.height = 578;
            // One row per entry, in the order the manager's list holds them.
            for (int i = 0; i < rank.Count; i++) {
                dataList.Add(new PurchaseRankItemUI.RankLoopData(rank[i]));
            }
            rankScrollView.CommonInitOrReset(dataList, OnInitRankData);
        }

        void OnInitRankData(LoopItemObject heroData, LoopItemData itemData) {
            // An item of any other type makes the cast null, so the call below would throw.
            var data = itemData as PurchaseRankItemUI.RankLoopData;
            PurchaseRankItemUI ctrl = heroData.widget.GetComponent<PurchaseRankItemUI>();

            ctrl.SetPvpInfo(data.TheRankReward);

        }
    }
