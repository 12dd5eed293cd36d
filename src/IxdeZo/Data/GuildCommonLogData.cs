namespace IxdeZo.Data
{
    /// <summary>
    /// One line of the guild log: who did what (created, joined, left, was kicked, promoted ...).
    /// </summary>
    public class GuildCommonLogData
    {
        public string Name;
        public GuildCommonAction Action;
    }
}
