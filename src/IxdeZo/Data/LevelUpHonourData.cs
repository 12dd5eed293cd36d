namespace IxdeZo.Data
{
    /// <summary>
    /// One row of the skill level table: the honour a skill level costs.
    /// </summary>
    [System.Serializable]
    public class LevelUpHonourData
    {
        public int Level;
        public int Honour;
    }
}
