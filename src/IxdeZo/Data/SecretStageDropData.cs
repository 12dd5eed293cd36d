namespace IxdeZo.Data
{
    /// <summary>
    /// One row of the secret realm stage drop table.
    /// </summary>
    [System.Serializable]
    public class SecretStageDropData
    {
    }
}
