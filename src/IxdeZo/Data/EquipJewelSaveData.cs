using System;

namespace IxdeZo.Data
{
    /// <summary>
    /// A saved count of one kind of jewel, equipped (JewelManager.SaveEquipedList) or in the bag;
    /// or a jewel in a socket (Pos, PosId).
    /// </summary>
    [Serializable]
    public class EquipJewelSaveData
    {
        public int JewelId;
        public int Num;
        public EquipPos Pos;
        public int PosId;
    }
}
