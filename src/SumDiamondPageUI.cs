/*
 * Lists the reward tiers of the 累计充值 activity, built in the same way as the other activity pages.
 * Awake finds the widgets, subscribes EventHandler to "Data" and sets the tips text. Each refresh
 * first assigns the row prefab from resources, then rebuilds the LoopScrollView from the
 * activity's sorted details, binding each row with SingleActivityItemUI.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using IxdeZo.Data;
using IxdeZo.UI;
using FensaVel;
using FensaVel.UI;

public class SumDiamondPageUI : BaseSecondPage {

        private UITexture announcement;
        private LoopScrollView contentPanel;

        public SumDiamondPageUI() { }

        public void Register(string type) {
            Singleton<MessageManager>.Instance.AddListener(EventHandler, type);
        }
        public void Obsolete() {

        }
        /// <summary>
        /// Besides reward claims, the three purchase messages also trigger a rebuild, since
        /// purchases can change this activity's progress; the rebuild still happens only while the
        /// page is active and "EDActivityPopup" is open.
        /// </summary>
        public void EventHandler(string key, Hashtable hash) {
            if (key == "GetActivityReward" 
                || key == "purchaseDiamond"
                || key == "purchaseMonthCard"
                || key == "purchaseUltraCard") {
                if (this.gameObject.activeSelf && Singleton<MMUIManager>.Instance.IsWindowOpen("EDActivityPopup")) {
                    RefreshUI();
                }
            }
        }
        void LoadContent() {
            announcement = MMUIHelper.FindDeepChild<UITexture>(this.gameObject, "announcement");
            contentPanel = MMUIHelper.FindDeepChild<LoopScrollView>(this.gameObject, "contentPanel");
            label_timecount = MMUIHelper.FindDeepChild<UILabel>(this.gameObject, "label_timecount");
        }
        public void Awake() {
            LoadContent();
            Register("Data");

            // Uses the same localized text key as TotalPurchasePageUI, so both pages show the same
            // tips.
            ActivityTips = IxdeZo.LocalizationHelper.FormatString("LOCAL_TEXT_CS_479");
        }
        public override void RefreshUI() {
            RefreshActivity();
        }

        public void RefreshActivity() {
            List<LoopItemData> dataList = new List<LoopItemData>();

            List<ActivityDetailInfo> sortedList = new List<ActivityDetailInfo>();
            ActivityInfo thisActivity = Singleton<IxdeZo.Data.EDActivityManager>.Instance.GetActivity(IxdeZo.Data.ActivityModel.累计充值);

            // Copies the dictionary values into a list so that ActivityDetailComparer alone
            // decides the row order.
            foreach (ActivityDetailInfo activityDetail in thisActivity.DetailDic.Values)
            {
                sortedList.Add(activityDetail);
            }
            sortedList.Sort(new ActivityDetailComparer<ActivityDetailInfo>());

            for (var i = 0; i < sortedList.Count; i++)
            {
                var temp = new IxdeZo.UI.SingleActivityItemUI.ActivityItemData(sortedList[i]);
                dataList.Add(temp);
            }

            // Set before CommonInitOrReset so the rows are built from
            // "Activity\\singleActivityItem"; that prefab must carry SingleActivityItemUI, which
            // OnInitFriendslData fetches.
            contentPanel.itemPrefab = ResourcesGetHelper.GetResource("Activity\\singleActivityItem");
            contentPanel.CommonInitOrReset(dataList, OnInitFriendslData);
        }
        void OnInitFriendslData(LoopItemObject activity, LoopItemData itemData) {
            // An itemData of any other type makes the cast null, and reading thisActivityDetail
            // then throws.
            var data = itemData as IxdeZo.UI.SingleActivityItemUI.ActivityItemData;
            SingleActivityItemUI itemUI = activity.widget.GetComponent<SingleActivityItemUI>();

            itemUI.SetThisActivity(data.thisActivityDetail);
        }

    }
