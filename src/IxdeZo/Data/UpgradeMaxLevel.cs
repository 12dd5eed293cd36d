namespace IxdeZo.Data
{
    /// <summary>
    /// One row of the upgrade max level table: the level cap that one rebirth adds.
    /// </summary>
    [System.Serializable]
    public class UpgradeMaxLevel
    {
        public int Id; // the rebirth count, from 1
        public int MaxLevel;
    }
}
