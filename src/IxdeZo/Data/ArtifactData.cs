namespace IxdeZo.Data
{
    /// <summary>
    /// One row of the artifact table.
    /// </summary>
    [System.Serializable]
    public class ArtifactData
    {
    }
}
