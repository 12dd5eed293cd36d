namespace IxdeZo.Data
{
    /// <summary>
    /// The dungeons of the dungeon table.
    /// </summary>
    public class DungeonManager : Singleton<DungeonManager>
    {
        /// <summary>
        /// A dungeon opens once the hero's highest stage reaches its row's UnlockStage.
        /// </summary>
        public bool IsDungeonUnlocked(int id)
        {
            DungeonData data = LocalData.Instance.DungeonDataList.Find(t => t.ID == id);
            return data != null && User.Me.CurHero.CurMaxStage >= data.UnlockStage;
        }
    }
}
