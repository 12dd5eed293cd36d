namespace IxdeZo.Data
{
    /// <summary>
    /// One row of the team stage table.
    /// </summary>
    [System.Serializable]
    public class TeamStageData
    {
    }
}
