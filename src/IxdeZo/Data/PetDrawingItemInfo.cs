namespace IxdeZo.Data
{
    /// <summary>
    /// A slot of the pet draw wheel (Id, from 1 in wheel order) and the reward it holds now.
    /// </summary>
    public class PetDrawingItemInfo
    {
        public int Id;
        public CommonRewardData Reward;
    }
}
