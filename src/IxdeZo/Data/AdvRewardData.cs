namespace IxdeZo.Data
{
    /// <summary>
    /// One row of an adventure reward table (win or lose).
    /// </summary>
    [System.Serializable]
    public class AdvRewardData
    {
    }
}
