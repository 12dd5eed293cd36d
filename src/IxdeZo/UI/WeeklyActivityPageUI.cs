/*
 * Builds the weekly task list page. Awake finds the looping scroll view and sets the page's tip
 * text. Each RefreshUI copies the weekly tasks from WeeklyActivityManager, sorts them by task
 * state and hands them to the scroll view. The scroll view then calls OnInitActivitylData for each
 * widget it shows, which passes the task to that widget's WeeklyActivityItemUI.
 */
using System.Collections.Generic;
using IxdeZo.Data;
using IxdeZo.UI;
using FensaVel.UI;
using UnityEngine;
using XLua;
namespace IxdeZo.UI
{
    [Hotfix]
    [LuaCallCSharp]
    public class WeeklyActivityPageUI : BaseSecondPage
    {
        private LoopScrollView contentPanel;

        private void Awake()
        {
            this.LoadContent();
        }

        public void LoadContent()
        {
            contentPanel = this.gameObject.FindDeepChild<LoopScrollView>("contentPanel");
            ActivityTips = LocalizationHelper.FormatString("LOCAL_TEXT_CS_481");
        }

        public override void RefreshUI()
        {
            this.RefreshActivity();
        }

        public void RefreshActivity()
        {
            List<LoopItemData> data = new List<LoopItemData>();
            // Sorting this fresh copy leaves the manager's own list order untouched.
            List<BaseTaskInfo> activityList = new List<BaseTaskInfo>();
            var weeklyActivityList = Singleton<WeeklyActivityManager>.Instance.AllWeeklyTaskInfo;
            weeklyActivityList.ForEach((t) =>
            {
                activityList.Add(t);
            });
            activityList.Sort(new TaskStateComparator<BaseTaskInfo>());

            for (int i = 0; i < activityList.Count; i++)
            {
                var itemData = new SingleSevenDayItemUI.SevenDayActivityItemData(activityList[i]);
                data.Add(itemData);
            }

            LoopScrollView.ItemInitDelegate initCB = this.OnInitActivitylData;
            this.contentPanel.CommonInitOrReset(data, initCB);
        }

        /// <summary>
        /// Expects every item to be a SevenDayActivityItemData, which RefreshActivity guarantees;
        /// any other type makes the cast yield null and the next access throw.
        /// </summary>
        private void OnInitActivitylData(LoopItemObject activity, LoopItemData itemData)
        {
            var dailyActivityData = itemData as SingleSevenDayItemUI.SevenDayActivityItemData;
            WeeklyActivityItemUI activityUI = activity.widget.GetComponent<WeeklyActivityItemUI>();
            activityUI.SetThisActivity(dailyActivityData.thisActivity);
        }
    }
}
