namespace IxdeZo.Data
{
    /// <summary>
    /// One row of the stage chest table.
    /// </summary>
    [System.Serializable]
    public class StageChestData
    {
    }
}
