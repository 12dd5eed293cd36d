namespace IxdeZo.Data
{
    /// <summary>
    /// One row of the totem level-up cost table.
    /// </summary>
    [System.Serializable]
    public class TotemLevelUpCostData
    {
        public int Level;
        public int Cost;
    }
}
