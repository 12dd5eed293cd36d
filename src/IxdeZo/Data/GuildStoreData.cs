namespace IxdeZo.Data
{
    /// <summary>
    /// One row of a guild or world store table.
    /// </summary>
    [System.Serializable]
    public class GuildStoreData
    {
    }
}
