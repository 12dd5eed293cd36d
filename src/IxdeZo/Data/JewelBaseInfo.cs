using System;
using System.Collections.Generic;

namespace IxdeZo.Data
{
    /// <summary>
    /// One kind of jewel of the jewel table: its type, the attribute that it adds and its level.
    /// JewelManager.AllJewelList holds them by ID.
    /// </summary>
    public class JewelBaseInfo
    {
        public int Id;
        public string Name;
        public int Level;
        public JewelType ThisJewelType;
        public JewelEffectType JewelEffectlType;
        public float Value;
        public int Price;
        public string Des;

        public JewelBaseInfo(JewelData data)
        {
            Id = data.Id;
            Name = data.Name;
            Level = data.Level;
            ThisJewelType = (JewelType)Enum.Parse(typeof(JewelType), data.JewelType);
            JewelEffectlType = (JewelEffectType)Enum.Parse(typeof(JewelEffectType), data.JewelEffectType);
            Value = data.Value;
            Price = data.Price;
            Des = data.Des;
        }

        /// <summary>The name as the player reads it: Name is its key in the localization tables.</summary>
        public string LocalName
        {
            get { return LocalizationHelper.FormatString(Name); }
        }

        public string LocalDes
        {
            get { return LocalizationHelper.FormatString(Des); }
        }

        /// <summary>
        /// Descending by jewel type, then effect type, then level.
        /// </summary>
        public class JewelComparer : IComparer<JewelBaseInfo>
        {
            public int Compare(JewelBaseInfo a, JewelBaseInfo b)
            {
                int compare = -a.ThisJewelType.CompareTo(b.ThisJewelType);
                if (compare != 0)
                {
                    return compare;
                }
                compare = -a.JewelEffectlType.CompareTo(b.JewelEffectlType);
                if (compare != 0)
                {
                    return compare;
                }
                return -a.Level.CompareTo(b.Level);
            }
        }
    }
}
