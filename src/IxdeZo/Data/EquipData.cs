namespace IxdeZo.Data
{
    /// <summary>
    /// One row of an equipment table: a base equipment of one hero class.
    /// </summary>
    [System.Serializable]
    public class EquipData
    {
    }
}
