namespace IxdeZo.Data
{
    /// <summary>
    /// One row of the bag enlarge table.
    /// </summary>
    [System.Serializable]
    public class EnlargeBagData
    {
        /// <summary>
        /// The bag capacity that the row enlarges (by ten).
        /// </summary>
        public int Capacity;
        public int DiamondCost;
    }
}
