namespace IxdeZo.Data
{
    /// <summary>
    /// One slot of a turning plate: its place (Id, from 1), its prize and its weight in a turn.
    /// </summary>
    public class PlateRewardInfo
    {
        public int Id;
        public CommonRewardData Reward;
        public int Weight;
    }
}
