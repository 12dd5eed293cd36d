namespace IxdeZo.Data
{
    /// <summary>
    /// One row of the upgrade max level table: the level cap before any rebirth (Id 0), or what
    /// one rebirth adds to it.
    /// </summary>
    [System.Serializable]
    public class UpgradeMaxLevel
    {
        public int Id; // the rebirth count
        public int MaxLevel;
    }
}
