namespace IxdeZo.Data
{
    /// <summary>
    /// A player on the hero's black list, whose chat lines are not wanted.
    /// </summary>
    public class BlackListInfo
    {
        public string UUID;
        public string Name;
        public HeroType HeroType;
    }
}
