using System.Collections.Generic;
using Org.BouncyCastle.Utilities.Collections;

namespace IxdeZo.Data
{
    /// <summary>
    /// Holds the weekly welfare tasks and the data keys that feed them; EDTaskManager passes them
    /// the events while the weekly activity is open.
    /// </summary>
    public class WeeklyActivityManager : Singleton<WeeklyActivityManager>
    {
        public HashSet WeeklyActivityKeys = new HashSet();

        public List<WeeklyActivityInfo> AllWeeklyTaskInfo = new List<WeeklyActivityInfo>();

        /// <summary>
        /// Takes a task's rewards; the activity pages redraw on "GetActivityReward".
        /// </summary>
        public void ReceiveTask(BaseTaskInfo task)
        {
            task.FinishTask();
            Singleton<MessageManager>.Instance.CastEvent("Data", "GetActivityReward");
        }

        [SingletonData("Init")]
        public override void InitLocalData()
        {
            AllWeeklyTaskInfo.Clear();
            foreach (WeeklyActivityData item in MonoSingleton<LocalData>.Instance.WeeklyTaskData)
            {
                WeeklyActivityInfo task = new WeeklyActivityInfo(item);
                AllWeeklyTaskInfo.Add(task);
                foreach (string key in task.dataKeyArray)
                {
                    WeeklyActivityKeys.Add(key);
                }
            }
        }
    }
}
