/*
 * Shows one seven-day task as a row. It has two layouts: BuyDiamond tasks show a price and a buy
 * button that finishes the task, and every other task shows progress with go, get or finish
 * buttons. SetThisActivity stores the BaseTaskInfo and redraws the row, and the get button passes
 * the stored task to HappySevenDayManager.ReceiveTask.
 */
using UnityEngine;
using IxdeZo.Data;
using FensaVel.UI;

public class SingleSevenDayItemUI : MonoBehaviour {

        private UILabel label_name;
        private GameObject btn_get;
        private GameObject btn_go;
        private GameObject btn_buy;
        private UILabel label_price;
        private UILabel label_process;
        private GameObject btn_finish;
        private RewardPanelHelper rewardPanel;

        private BaseTaskInfo thisActivity;
        public class SevenDayActivityItemData : LoopItemData {
            public BaseTaskInfo thisActivity;
            public SevenDayActivityItemData(BaseTaskInfo activity)
            {
                thisActivity = activity;
            }
        }
        void LoadContent() {
            label_name = MMUIHelper.FindDeepChild<UILabel>(this.gameObject, "label_name");
            btn_get = MMUIHelper.FindDeepChild(this.gameObject, "btn_get").gameObject;
            btn_go = MMUIHelper.FindDeepChild(this.gameObject, "btn_go").gameObject;
            label_process = MMUIHelper.FindDeepChild<UILabel>(this.gameObject, "label_process");
            btn_finish = MMUIHelper.FindDeepChild(this.gameObject, "btn_finish").gameObject;

            btn_buy = MMUIHelper.FindDeepChild(this.gameObject, "btn_buy").gameObject;
            // The price label is searched under btn_buy rather than the whole row, so btn_buy has
            // to be found first.
            label_price = MMUIHelper.FindDeepChild<UILabel>(btn_buy, "label_price");

            rewardPanel = MMUIHelper.FindDeepChild<RewardPanelHelper>(this.gameObject, "rewardPanel");
        }
        void Awake() {
            LoadContent();
            UIEventListener.Get(btn_get).onClick = GetReward;
        }
        public void SetThisActivity(BaseTaskInfo activity) {
            this.thisActivity = activity;
            RefreshUI();
        }
        public void RefreshUI()
        {
            // Reads thisActivity without a null check, so SetThisActivity must have run first.
            rewardPanel.SetCurrentReward(thisActivity.RewardList);
            label_name.text = thisActivity.LocalDescription;

            if (thisActivity.TaskTypeKey == TaskType.BuyDiamond)
            {
                btn_go.SetActive(false);
                btn_get.SetActive(false);

                // BuyDiamond tasks must be SevenDayDiamondActivityInfo; otherwise activity is null
                // and activity.Price throws.
                var activity = thisActivity as SevenDayDiamondActivityInfo;

                label_price.text = activity.Price.ToString();
                RewardHelper.AddButtonEvent(btn_buy);
                // The lambda captures the current task, and assigning onClick replaces the handler
                // from the previous refresh, so a recycled row buys the task it now shows.
                UIEventListener.Get(btn_buy).onClick = go =>
                {
                    activity.FinishTask();
                };


                // Buy and finish are mutually exclusive on IsReceived, and label_process is left
                // as it was in this branch.
                btn_finish.SetActive(activity.IsReceived);
                btn_buy.SetActive(!activity.IsReceived);
            }
            else
            {
                btn_buy.SetActive(false);
                label_process.text = MMUIHelper.BuildString(thisActivity.CurrentValue, "/", thisActivity.TargetValue);

                // A PvpRank task replaces the current/target text with CurrentValue alone.
                if (thisActivity.TaskTypeKey == TaskType.PvpRank)
                {
                    label_process.text = thisActivity.CurrentValue.ToString();
                }
                // A received task shows only the finish button; otherwise IsCompleted chooses
                // between get and go.
                if (thisActivity.IsReceived)
                {
                    btn_finish.gameObject.SetActive(true);
                    btn_go.SetActive(false);
                    btn_get.SetActive(false);
                    btn_buy.SetActive(false);
                }
                else
                {
                    bool isComplete = thisActivity.IsCompleted;
                    btn_go.SetActive(!isComplete);
                    btn_get.SetActive(isComplete);
                    btn_finish.SetActive(false);
                }
            }

        }

        public void GetReward(GameObject btn) {
            Singleton<HappySevenDayManager>.Instance.ReceiveTask(thisActivity);
        }
    }
