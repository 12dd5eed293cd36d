namespace IxdeZo.Data
{
    /// <summary>
    /// One row of the VIP privilege table.
    /// </summary>
    [System.Serializable]
    public class PrivilegeData
    {
        public int ID;
        public int TargetDiamond;
        /// <summary>
        /// The smithy rerolls a day.
        /// </summary>
        public int BuildTime;
    }
}
