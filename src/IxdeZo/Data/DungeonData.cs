namespace IxdeZo.Data
{
    /// <summary>
    /// One row of the dungeon table: one level (tier) of a dungeon. The rows of a dungeon share
    /// its ID, and its first row carries the stage that unlocks it.
    /// </summary>
    [System.Serializable]
    public class DungeonData
    {
        public int ID;
        public int UnlockStage;
        public int LevelId;
        public string Name;
        public int BossId;
        public int BossLevel;
        public string ModelName;
        /// <summary>
        /// The items a clear or a sweep may drop, each with its chance (0 to 1) at the same index.
        /// </summary>
        public System.Collections.Generic.List<int> DropItemIdList = new System.Collections.Generic.List<int>();
        public System.Collections.Generic.List<float> DropChanceList = new System.Collections.Generic.List<float>();
    }
}
