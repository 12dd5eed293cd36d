using System.Collections.Generic;

namespace IxdeZo.Data
{
    /// <summary>
    /// What fighting the current stage for a while pays (OfflineBonusPopup shows it): the time in
    /// hours and minutes, the experience, the gold and the equipment.
    /// </summary>
    public class OfflineBonusInfo
    {
        public float totalMin;
        public int hour;
        public int min;
        public float Exp;
        public float Gold;
        public List<EquipInfo> EquipList = new List<EquipInfo>();
    }
}
