using System;

namespace IxdeZo.Data
{
    /// <summary>
    /// A saved genius of a hero: its ID and level.
    /// </summary>
    [Serializable]
    public class GeniusSaveData
    {
        public int Id;
        public int CurLevel;
    }
}
