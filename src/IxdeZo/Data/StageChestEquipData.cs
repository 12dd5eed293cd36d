namespace IxdeZo.Data
{
    /// <summary>
    /// One row of the stage chest equipment table.
    /// </summary>
    [System.Serializable]
    public class StageChestEquipData
    {
    }
}
