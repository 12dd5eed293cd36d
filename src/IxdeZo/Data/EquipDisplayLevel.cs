namespace IxdeZo.Data
{
    /// <summary>
    /// One row of the equipment display table: the level shown for the quality levels of one
    /// five-level step (row i holds quality levels 5*i to 5*i+4).
    /// </summary>
    [System.Serializable]
    public class EquipDisplayLevel
    {
        public int DisplayLevel;
    }
}
