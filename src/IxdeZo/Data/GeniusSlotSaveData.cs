using System;

namespace IxdeZo.Data
{
    /// <summary>
    /// A saved genius slot of a hero: the slot and the genius placed in it.
    /// </summary>
    [Serializable]
    public class GeniusSlotSaveData
    {
        public int SlotId;
        public int GeniusId;

        public GeniusSlotSaveData()
        {
        }

        public GeniusSlotSaveData(int slotId, int geniusId)
        {
            SlotId = slotId;
            GeniusId = geniusId;
        }
    }
}
