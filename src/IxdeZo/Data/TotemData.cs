namespace IxdeZo.Data
{
    /// <summary>
    /// One row of the totem table.
    /// </summary>
    [System.Serializable]
    public class TotemData
    {
    }
}
