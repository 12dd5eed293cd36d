namespace IxdeZo.Data
{
    /// <summary>
    /// One row of the boss encourage cost table: the diamond cost of one encouragement.
    /// </summary>
    [System.Serializable]
    public class EncourageCostData
    {
        public int CurCost;
    }
}
