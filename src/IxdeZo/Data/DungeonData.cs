namespace IxdeZo.Data
{
    /// <summary>
    /// One row of the dungeon table.
    /// </summary>
    [System.Serializable]
    public class DungeonData
    {
        public int ID;
        public int UnlockStage;
    }
}
