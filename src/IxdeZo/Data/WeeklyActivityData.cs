namespace IxdeZo.Data
{
    /// <summary>
    /// One row of the weekly activity table.
    /// </summary>
    [System.Serializable]
    public class WeeklyActivityData
    {
    }
}
