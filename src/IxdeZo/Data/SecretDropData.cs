namespace IxdeZo.Data
{
    /// <summary>
    /// One row of the secret realm drop table.
    /// </summary>
    [System.Serializable]
    public class SecretDropData
    {
    }
}
