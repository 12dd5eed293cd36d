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
