namespace IxdeZo.Data
{
    /// <summary>
    /// One row of the hero level table: the experience that a hero of the level needs to rise to
    /// the next.
    /// </summary>
    [System.Serializable]
    public class HeroLevelUpData
    {
        public int Level;
        public int NeedExp;
    }
}
