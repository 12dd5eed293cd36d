namespace IxdeZo.Data
{
    /// <summary>
    /// One row of the genius power table.
    /// </summary>
    [System.Serializable]
    public class GeniusPowerData
    {
    }
}
