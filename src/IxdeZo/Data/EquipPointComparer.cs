using System.Collections.Generic;

namespace IxdeZo.Data
{
    /// <summary>
    /// Orders equipment by point, lowest first, so that the smithy offers the weakest pieces to melt.
    /// </summary>
    public class EquipPointComparer : IComparer<EquipInfo>
    {
        public int Compare(EquipInfo a, EquipInfo b)
        {
            return a.Point.CompareTo(b.Point);
        }
    }
}
