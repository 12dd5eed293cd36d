using System;

namespace IxdeZo.Data
{
    /// <summary>
    /// A saved count of one kind of jewel, equipped (JewelManager.SaveEquipedList) or in the bag.
    /// </summary>
    [Serializable]
    public class EquipJewelSaveData
    {
        public int JewelId;
        public int Num;
    }
}
