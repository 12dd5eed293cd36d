namespace IxdeZo.Data
{
    /// <summary>
    /// One row of the genius power table: the power that each level of a genius of that quality
    /// gives its hero.
    /// </summary>
    [System.Serializable]
    public class GeniusPowerData
    {
        public int QualityLevel;
        public int Value;
    }
}
