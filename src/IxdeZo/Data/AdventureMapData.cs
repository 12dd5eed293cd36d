using System.Collections.Generic;

namespace IxdeZo.Data
{
    /// <summary>
    /// One row of the adventure map table: the map's background, its name key and its grids (an
    /// AdvGridType value each, grid 1 first).
    /// </summary>
    [System.Serializable]
    public class AdventureMapData
    {
        public int ID;
        public string MapBgName;
        public string MapName;
        public List<int> Grids = new List<int>();

        public string LocalMapName
        {
            get { return LocalizationHelper.FormatString(MapName); }
        }

        /// <summary>
        /// The twenty grids of the index-th piece of road (the road shows twenty at a time).
        /// </summary>
        public List<AdventureGrid> GetGridGroups(int index)
        {
            List<AdventureGrid> group = new List<AdventureGrid>();
            for (int i = index * 20; i < (index + 1) * 20 && i < Grids.Count; i++)
            {
                group.Add(new AdventureGrid(i + 1, (AdvGridType)Grids[i]));
            }
            return group;
        }
    }
}
