/*
 * Shows one weekly task as a row. SetThisActivity stores the BaseTaskInfo and redraws the rewards,
 * description, progress and one of three buttons. The get button passes the stored task to
 * WeeklyActivityManager.ReceiveTask, and the go button jumps to the task's TaskJumpKey. The nested
 * SevenDayActivityItemData is its own type, separate from the one of the same name in
 * SingleSevenDayItemUI.
 */
using UnityEngine;
using IxdeZo.Data;
using IxdeZo.UI;
using FensaVel.UI;

public class WeeklyActivityItemUI : MonoBehaviour {

        private UILabel label_name;
        private GameObject btn_get;
        private GameObject btn_go;
        private UILabel label_price;
        private UILabel label_process;
        private GameObject btn_finish;
        private RewardPanelHelper rewardPanel;

        private BaseTaskInfo thisActivity;

        public class SevenDayActivityItemData : LoopItemData
        {
            public BaseTaskInfo thisActivity;
            public SevenDayActivityItemData(BaseTaskInfo activity)
            {
                thisActivity = activity;
            }
        }
        void LoadContent()
        {
            label_name = MMUIHelper.FindDeepChild<UILabel>(this.gameObject, "label_name");
            btn_get = MMUIHelper.FindDeepChild(this.gameObject, "btn_get").gameObject;
            btn_go = MMUIHelper.FindDeepChild(this.gameObject, "btn_go").gameObject;
            label_process = MMUIHelper.FindDeepChild<UILabel>(this.gameObject, "label_process");
            btn_finish = MMUIHelper.FindDeepChild(this.gameObject, "btn_finish").gameObject;

            rewardPanel = MMUIHelper.FindDeepChild<RewardPanelHelper>(this.gameObject, "rewardPanel");
        }
        void Awake()
        {
            LoadContent();
            UIEventListener.Get(btn_get).onClick = GetReward;
            UIEventListener.Get(btn_go).onClick = GoJump;
        }

        /// <summary>
        /// Reads thisActivity when clicked, so it follows the latest SetThisActivity on a recycled
        /// row; clicking before any task is set would throw.
        /// </summary>
        private void GoJump(GameObject btn)
        {
            JumpHelper.JumpTo(thisActivity.TaskJumpKey);
        }

        public void SetThisActivity(BaseTaskInfo activity)
        {
            this.thisActivity = activity;
            RefreshUI();
        }
        public void RefreshUI()
        {
            rewardPanel.SetCurrentReward(thisActivity.RewardList);
            label_name.text = thisActivity.LocalDescription;
            // Reads thisActivity with no null check, so it relies on SetThisActivity having stored
            // a task.
            label_process.text = MMUIHelper.BuildString(thisActivity.CurrentValue, "/", thisActivity.TargetValue);

            // A PvpRank task shows only its CurrentValue, overwriting the current/target text set
            // just above.
            if (thisActivity.TaskTypeKey == TaskType.PvpRank)
            {
                label_process.text = thisActivity.CurrentValue.ToString();
            }
            // A received task shows only finish; otherwise IsCompleted chooses between get and go.
            if (thisActivity.IsReceived)
            {
                btn_finish.gameObject.SetActive(true);
                btn_go.SetActive(false);
                btn_get.SetActive(false);
            }
            else
            {
                bool isComplete = thisActivity.IsCompleted;
                btn_go.SetActive(!isComplete);
                btn_get.SetActive(isComplete);
                btn_finish.SetActive(false);
            }
        }

        /// <summary>
        /// The row is not redrawn here; it changes only when SetThisActivity or RefreshUI runs
        /// again.
        /// </summary>
        public void GetReward(GameObject btn)
        {
            Singleton<WeeklyActivityManager>.Instance.ReceiveTask(thisActivity);
        }
    }
