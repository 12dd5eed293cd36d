using System;
using System.Collections.Generic;

namespace IxdeZo.Data
{
    /// <summary>
    /// One kind of jewel from the jewel table. JewelManager holds one object per kind; the bag and
    /// the sockets count and hold those objects.
    /// </summary>
    public class JewelBaseInfo
    {
        public int Id;
        public int Level;
        public JewelType ThisJewelType;
        public JewelEffectType JewelEffectlType;
        public float Value;
        /// <summary>
        /// The gold that making the next level out of three of these costs.
        /// </summary>
        public int Price;
        private string nameTag;
        private string desTag;

        public JewelBaseInfo(JewelData data)
        {
            Id = data.ID;
            Level = data.Level;
            ThisJewelType = (JewelType)Enum.Parse(typeof(JewelType), data.JewelType);
            JewelEffectlType = (JewelEffectType)Enum.Parse(typeof(JewelEffectType), data.EffectType);
            Value = data.Value;
            Price = data.Price;
            nameTag = data.NameTag;
            desTag = data.DesTag;
        }

        public string LocalName
        {
            get { return LocalizationHelper.FormatString(nameTag); }
        }

        public string LocalDes
        {
            get { return LocalizationHelper.FormatString(desTag); }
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
