using LitJson;

namespace IxdeZo.Data
{
    /// <summary>
    /// Holds the hero's VIP value and the privilege (VIP) level it has reached.
    /// </summary>
    public class PrivilegeManager : Singleton<PrivilegeManager>
    {
        public int CurrentVipValue;

        /// <summary>
        /// The highest privilege ID whose TargetDiamond the VIP value reaches; 0 below all.
        /// </summary>
        public int UserPrivilege;

        /// <summary>The PrivilegeData row of the hero's privilege level.</summary>
        public PrivilegeData Privilege
        {
            get { return MonoSingleton<LocalData>.Instance.PrivilegeDataList.Find(t => t.ID == UserPrivilege); }
        }

        /// <summary>
        /// Applies the server's reply to a "vipValue" request, which carries the new VIP value.
        /// </summary>
        public void HandlerVipData(JsonData data)
        {
            CurrentVipValue = int.Parse(data["vipValue"].ToString());
            UserPrivilege = 0;
            foreach (PrivilegeData item in MonoSingleton<LocalData>.Instance.PrivilegeDataList)
            {
                if (item.TargetDiamond <= CurrentVipValue && item.ID > UserPrivilege)
                {
                    UserPrivilege = item.ID;
                }
            }
        }
    }
}
