namespace IxdeZo.Data
{
    /// <summary>
    /// The bonus earned while away, kept until the player is shown it; null while there is none.
    /// </summary>
    public class OfflineBonusManager : Singleton<OfflineBonusManager>
    {
        public OfflineBonusInfo CachedOfflineBonus;
    }
}
