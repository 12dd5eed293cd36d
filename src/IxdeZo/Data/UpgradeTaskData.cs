/*
 * One upgrade task row as it is stored in the table; UpgradeTaskInfo copies it and parses its text
 * fields.
 */
namespace IxdeZo.Data
{
    /// <summary>
    /// One row of the upgrade task table.
    /// </summary>
    [System.Serializable]
    public class UpgradeTaskData
    {
        public int ID;
        public int Level;
        public string TaskName;
        public string TaskDescribe;
        public string LocalNameTag;
        public string LocalDesTag;
        public int TargetValue;
        /// <summary>
        /// Enum.Parse in UpgradeTaskInfo turns this into a TaskType, and text matching no member
        /// throws there.
        /// </summary>
        public string TaskTypeKey;
        public int Para2;
        public string DataString;
        public string DataGetType;
    }
}
