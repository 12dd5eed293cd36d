namespace IxdeZo.Data
{
    /// <summary>
    /// One line of a purchase or cost ranking: the hero, its place and the amount ranked.
    /// </summary>
    public class BaseRankInfo
    {
        public string HeroUUID;
        public string Name;
        public int Rank;
        public int Value;

        public BaseRankInfo(string heroUUID, string name, int rank, int value)
        {
            HeroUUID = heroUUID;
            Name = name;
            Rank = rank;
            Value = value;
        }
    }
}
