namespace IxdeZo.Data
{
    /// <summary>
    /// One row of the totem attribute growth table.
    /// </summary>
    [System.Serializable]
    public class TotemAttriGrowth
    {
    }
}
