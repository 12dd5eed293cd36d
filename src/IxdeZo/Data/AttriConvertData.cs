namespace IxdeZo.Data
{
    /// <summary>
    /// One row of the attribute conversion table.
    /// </summary>
    [System.Serializable]
    public class AttriConvertData
    {
    }
}
