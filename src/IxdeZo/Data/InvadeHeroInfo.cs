namespace IxdeZo.Data
{
    /// <summary>
    /// Another player's hero that invades this hero's stage.
    /// </summary>
    public class InvadeHeroInfo : HeroInfo
    {
        public InvadeHeroInfo(HeroInfo hero)
            : base(hero)
        {
        }
    }
}
