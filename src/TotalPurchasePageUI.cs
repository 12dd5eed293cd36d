/*
 * Lists the reward tiers of the 充值返利 activity. Awake finds the widgets, subscribes EventHandler to
 * the "Data" message type and sets the tips text, and OnDestroy removes that subscription.
 * RefreshUI sorts the activity's details with ActivityDetailComparer and gives them to the
 * LoopScrollView, whose OnInitFriendslData callback binds each row's SingleActivityItemUI.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using IxdeZo.Data;
using IxdeZo.UI;
using FensaVel.UI;

[XLua.LuaCallCSharp(XLua.GenFlag.No)]
public class TotalPurchasePageUI : BaseSecondPage {

        private UITexture announcement;
        private LoopScrollView contentPanel;

        public TotalPurchasePageUI() { }

        public void Register(string type) {
            Singleton<MessageManager>.Instance.AddListener(EventHandler, type);
        }
        public void Obsolete() {

        }
        /// <summary>
        /// Reward claims and the three purchase messages each rebuild the list, but only while this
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

            // Shares its localized text key with SumDiamondPageUI.
            ActivityTips = IxdeZo.LocalizationHelper.FormatString("LOCAL_TEXT_CS_479");
        }

        /// <summary>
        /// Removes exactly the handler and "Data" type that Register added in Awake.
        /// </summary>
        public void OnDestroy()
        {
            Singleton<MessageManager>.Instance.RemoveListener(EventHandler, "Data");
        }

        public override void RefreshUI() {
            RefreshActivity();
        }

        public void RefreshActivity() {
            List<LoopItemData> dataList = new List<LoopItemData>();
            List<ActivityDetailInfo> sortedList = new List<ActivityDetailInfo>();
            ActivityInfo thisActivity = Singleton<IxdeZo.Data.EDActivityManager>.Instance.GetActivity(IxdeZo.Data.ActivityModel.充值返利);

            // Copies the values into a list because the row order must come from the comparer, not
            // from the dictionary.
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
            // The scroll view calls OnInitFriendslData for each row it shows, passing the matching
            // ActivityItemData.
            contentPanel.CommonInitOrReset(dataList, OnInitFriendslData);
        }
        void OnInitFriendslData(LoopItemObject activity, LoopItemData itemData) {
            // A cast failure gives null here, and reading thisActivityDetail then throws.
            var data = itemData as IxdeZo.UI.SingleActivityItemUI.ActivityItemData;
            SingleActivityItemUI itemUI = activity.widget.GetComponent<SingleActivityItemUI>();

            itemUI.SetThisActivity(data.thisActivityDetail);
        }
    }
