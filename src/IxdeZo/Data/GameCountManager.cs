using System.Collections.Generic;

namespace IxdeZo.Data
{
    /// <summary>
    /// Counts, for each ID, the items, talents, pets and jewels that the hero got or used.
    /// </summary>
    public class GameCountManager : Singleton<GameCountManager>
    {
        public Dictionary<int, int> ItemGetList = new Dictionary<int, int>();
        public Dictionary<int, int> ItemUseList = new Dictionary<int, int>();
        public Dictionary<int, int> GeniusGetList = new Dictionary<int, int>();
        public Dictionary<int, int> GeniusUseList = new Dictionary<int, int>();
        public Dictionary<int, int> PetGetList = new Dictionary<int, int>();
        public Dictionary<int, int> JewelGetList = new Dictionary<int, int>();
        public Dictionary<int, int> JewelUseList = new Dictionary<int, int>();

        /// <summary>
        /// Hands out the counts for the rebirth request: all of them as save data, and each table
        /// on its own.
        /// </summary>
        public void SaveWhenReborn(out GameCountSaveData data, out Dictionary<int, int> itemGetList, out Dictionary<int, int> itemUseList, out Dictionary<int, int> geniusGetList, out Dictionary<int, int> geniusUseList, out Dictionary<int, int> petGetList, out Dictionary<int, int> jewelGetList, out Dictionary<int, int> jewelUseList)
        {
            data = new GameCountSaveData
            {
                ItemGetList = ItemGetList,
                ItemUseList = ItemUseList,
                GeniusGetList = GeniusGetList,
                GeniusUseList = GeniusUseList,
                PetGetList = PetGetList,
                JewelGetList = JewelGetList,
                JewelUseList = JewelUseList
            };
            itemGetList = ItemGetList;
            itemUseList = ItemUseList;
            geniusGetList = GeniusGetList;
            geniusUseList = GeniusUseList;
            petGetList = PetGetList;
            jewelGetList = JewelGetList;
            jewelUseList = JewelUseList;
        }
    }
}
