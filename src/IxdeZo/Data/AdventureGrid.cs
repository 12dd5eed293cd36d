namespace IxdeZo.Data
{
    /// <summary>
    /// One grid of the adventure road: its number on the map and what stands on it.
    /// </summary>
    public class AdventureGrid
    {
        public int GridId;
        public AdvGridType GridType;

        public AdventureGrid(int gridId, AdvGridType gridType)
        {
            GridId = gridId;
            GridType = gridType;
        }

        public bool IsEmpty
        {
            get { return GridType == AdvGridType.Empty; }
        }

        public string SpriteName
        {
            get { return "5.9_11_" + (int)GridType; }
        }
    }
}
