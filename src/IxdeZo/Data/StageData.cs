namespace IxdeZo.Data
{
    /// <summary>
    /// One row of the stage table.
    /// </summary>
    [System.Serializable]
    public class StageData
    {
    }
}
