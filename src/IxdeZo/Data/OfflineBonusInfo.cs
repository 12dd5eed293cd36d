namespace IxdeZo.Data
{
    /// <summary>
    /// What the hero earned while away: how long, in minutes.
    /// </summary>
    public class OfflineBonusInfo
    {
        public float totalMin;
    }
}
