using System.Collections.Generic;

namespace IxdeZo.Data
{
    /// <summary>
    /// The saved counts of GameCountManager: for each ID, how many were got or used.
    /// </summary>
    public class GameCountSaveData
    {
        public Dictionary<int, int> ItemGetList = new Dictionary<int, int>();
        public Dictionary<int, int> ItemUseList = new Dictionary<int, int>();
        public Dictionary<int, int> GeniusGetList = new Dictionary<int, int>();
        public Dictionary<int, int> GeniusUseList = new Dictionary<int, int>();
        public Dictionary<int, int> PetGetList = new Dictionary<int, int>();
        public Dictionary<int, int> JewelGetList = new Dictionary<int, int>();
        public Dictionary<int, int> JewelUseList = new Dictionary<int, int>();
    }
}
