using System.Collections.Generic;

namespace IxdeZo.Data
{
    /// <summary>
    /// The saved counts of GameCountManager: for each ID, how many were got or used.
    /// </summary>
    public class GameCountSaveData
    {
        public Dictionary<int, int> ItemGetList;
        public Dictionary<int, int> ItemUseList;
        public Dictionary<int, int> GeniusGetList;
        public Dictionary<int, int> GeniusUseList;
        public Dictionary<int, int> PetGetList;
        public Dictionary<int, int> JewelGetList;
        public Dictionary<int, int> JewelUseList;
    }
}
