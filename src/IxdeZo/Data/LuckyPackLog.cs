namespace IxdeZo.Data
{
    /// <summary>
    /// One claim of a red pack: who took it and how many diamonds.
    /// </summary>
    public class LuckyPackLog
    {
        public string Name;
        public int DiamondNum;
    }
}
