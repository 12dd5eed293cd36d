namespace IxdeZo.Data
{
    /// <summary>
    /// One row of the secret realm stage table.
    /// </summary>
    [System.Serializable]
    public class SecretStageData
    {
    }
}
