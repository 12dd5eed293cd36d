namespace IxdeZo.Data
{
    /// <summary>
    /// One line of the power ranking activity: the place and the hero's name.
    /// </summary>
    public class ActivityPowerInfo
    {
        public int Rank;
        public string Name;
    }
}
