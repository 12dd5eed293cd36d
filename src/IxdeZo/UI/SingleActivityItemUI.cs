/*
 * Shows one activity reward tier as a row: Awake looks up the child widgets and hooks the get
 * button, then each SetThisActivity call stores an ActivityDetailInfo and redraws the description,
 * rewards, progress and exactly one of three buttons. The nested ActivityItemData carries a detail
 * through a LoopScrollView, so the hosting pages can bind each recycled row by calling
 * SetThisActivity.
 */
using UnityEngine;
using IxdeZo.Data;
using FensaVel.UI;

namespace IxdeZo.UI {

    [XLua.LuaCallCSharp(XLua.GenFlag.No)]
    public class SingleActivityItemUI : MonoBehaviour {

        private UILabel label_name;
        private GameObject btn_get;
        private GameObject btn_go;
        private UILabel label_process;
        private GameObject btn_finish;
        private RewardPanelHelper rewardPanel;

        private ActivityDetailInfo thisActivityDetail;

        /// <summary>
        /// Wraps a single ActivityDetailInfo so it can sit in the List&lt;LoopItemData&gt; that a
        /// LoopScrollView takes; the pages read it back with an "as" cast.
        /// </summary>
        public class ActivityItemData : LoopItemData {
            public ActivityDetailInfo thisActivityDetail;
            public ActivityItemData(ActivityDetailInfo activity) {
                thisActivityDetail = activity;
            }
        }
        void LoadContent() {
            label_name = MMUIHelper.FindDeepChild<UILabel>(this.gameObject, "label_name");
            btn_get = MMUIHelper.FindDeepChild( this.gameObject, "btn_get").gameObject;
            btn_go = MMUIHelper.FindDeepChild( this.gameObject, "btn_go").gameObject;
            label_process = MMUIHelper.FindDeepChild<UILabel>(this.gameObject, "label_process");
            btn_finish = MMUIHelper.FindDeepChild( this.gameObject, "btn_finish").gameObject;
            rewardPanel = MMUIHelper.FindDeepChild<RewardPanelHelper>(this.gameObject, "rewardPanel");
        }
        void Awake() {
            LoadContent();

            UIEventListener.Get(btn_get).onClick = GetReward;
        }
        public void SetThisActivity(ActivityDetailInfo activity) {
            this.thisActivityDetail = activity;
            RefreshUI();
        }
        /// <summary>
        /// Reads thisActivityDetail without a null check, so SetThisActivity must have run first.
        /// </summary>
        public void RefreshUI() {
            label_name.text = thisActivityDetail.DetailDes;
            rewardPanel.SetCurrentReward(thisActivityDetail.RewardList);

            // Only label_process is null-checked, so a row prefab may leave it out; every other
            // looked-up widget must exist.
            if (label_process != null) {
                label_process.text = MMUIHelper.BuildString(thisActivityDetail.CurrentValue,"/",thisActivityDetail.TargetValue);
            }
    
            // Exactly one button ends up visible: ALREADY_RECEIVED shows finish,
            // COMPLETE_BUT_NOT_RECEIVED shows get, and any other status shows go.
            if (thisActivityDetail.Status == ActivityDetailStatus.ALREADY_RECEIVED) {

                btn_finish.gameObject.SetActive(true);
                btn_go.SetActive(false);
                btn_get.SetActive(false);
            } else {
                bool isComplete = thisActivityDetail.Status == ActivityDetailStatus.COMPLETE_BUT_NOT_RECEIVED ? true : false;
                btn_go.SetActive(!isComplete);
                btn_get.SetActive(isComplete);
                btn_finish.SetActive(false);
            }
        }

        /// <summary>
        /// Does not redraw the row itself; the hosting pages rebuild their lists when they get a
        /// "GetActivityReward" message.
        /// </summary>
        public void GetReward(GameObject btn) {
            Singleton<EDActivityManager>.Instance.TryGetReward(this.thisActivityDetail);
        }
    }
}
