using System;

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

        public JewelBaseInfo(JewelData data)
        {
            Id = data.Id;
            Name = data.Name;
            Level = data.Level;
            ThisJewelType = (JewelType)Enum.Parse(typeof(JewelType), data.JewelType);
            JewelEffectlType = (JewelEffectType)Enum.Parse(typeof(JewelEffectType), data.JewelEffectType);
        }

        /// <summary>The name as the player reads it: Name is its key in the localization tables.</summary>
        public string LocalName
        {
            get { return LocalizationHelper.FormatString(Name); }
        }
    }
}
