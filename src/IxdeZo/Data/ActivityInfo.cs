namespace IxdeZo.Data
{
    /// <summary>
    /// One activity's details. Para1 is its first parameter as text, e.g. the price factor of a
    /// discount ("0.8"); it runs from BeginDate to EndDate. DetailDic holds its steps by DetailId.
    /// </summary>
    public class ActivityInfo
    {
        public ActivityModel Model;
        public System.Collections.Generic.Dictionary<int, ActivityDetailInfo> DetailDic = new System.Collections.Generic.Dictionary<int, ActivityDetailInfo>();
        public string Para1;
        public System.DateTime BeginDate;
        public System.DateTime EndDate;
    }
}
