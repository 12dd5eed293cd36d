namespace IxdeZo.Data
{
    /// <summary>
    /// One row of the equipment display table: one step of five equipment levels.
    /// </summary>
    [System.Serializable]
    public class EquipDisplayLevel
    {
    }
}
