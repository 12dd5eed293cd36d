using System.Collections.Generic;

namespace IxdeZo.Data
{
    /// <summary>
    /// Knows which activities are open now, by their ActivityModel.
    /// </summary>
    public class EDActivityManager : Singleton<EDActivityManager>
    {
        public List<ActivityModel> OpenActivityModels = new List<ActivityModel>();

        public bool CheckActivityModel(ActivityModel model)
        {
            return OpenActivityModels.Contains(model);
        }
    }
}
