using System.Collections.Generic;

namespace IxdeZo.Data
{
    /// <summary>
    /// Knows which activities are open now, by their ActivityModel, and the details of each.
    /// </summary>
    public class EDActivityManager : Singleton<EDActivityManager>
    {
        public List<ActivityModel> OpenActivityModels = new List<ActivityModel>();

        public Dictionary<ActivityModel, ActivityInfo> AllActivityDic = new Dictionary<ActivityModel, ActivityInfo>();

        public bool CheckActivityModel(ActivityModel model)
        {
            return OpenActivityModels.Contains(model);
        }

        /// <summary>
        /// The details of the activity, or null when it has none.
        /// </summary>
        public ActivityInfo GetActivity(ActivityModel model)
        {
            ActivityInfo activity;
            AllActivityDic.TryGetValue(model, out activity);
            return activity;
        }
    }
}
