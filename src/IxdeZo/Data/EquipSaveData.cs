using System;

namespace IxdeZo.Data
{
    /// <summary>
    /// A saved piece of equipment: its table ID, colour and colour attributes.
    /// </summary>
    [Serializable]
    public class EquipSaveData
    {
        public int ID;
        public string EquipColor;
        public FLAttribute ColorAttribute;
        public bool IsNew;
    }
}
