namespace IxdeZo.Data
{
    /// <summary>
    /// A hero that invades the player's stage, as the boss show popup names it.
    /// </summary>
    public class InvadeHeroInfo
    {
        public string UserHeroName;
        public HeroType HeroType;
    }
}
