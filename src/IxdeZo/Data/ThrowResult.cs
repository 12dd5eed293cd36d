namespace IxdeZo.Data
{
    /// <summary>
    /// One throw of the dice: the number thrown, the grid reached, and what it brought: a reward
    /// at once, or an event (IsSpecial) that waits in the cached events.
    /// </summary>
    public class ThrowResult
    {
        public int DiceNum;
        public int GridId;
        public bool IsSpecial;
        public CommonRewardData CachedReward;
    }
}
