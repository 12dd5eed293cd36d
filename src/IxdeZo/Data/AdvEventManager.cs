using System;

namespace IxdeZo.Data
{
    /// <summary>
    /// Decides the adventure's events: a fight's opponent and outcome.
    /// </summary>
    public class AdvEventManager : Singleton<AdvEventManager>
    {
        private Random _random = new Random();

        /// <summary>
        /// An opponent of 70% to 130% of the hero's power (80% when the win is bought). Each bar
        /// falls at the rate of the other side's power, the hero's at 1: OpLoseRate is the hero's
        /// power over the opponent's, so the stronger side wins.
        /// </summary>
        public FightResult GetRandomFightResult(int power, bool isAutoWin = false)
        {
            power = Math.Max(1, power);
            float ratio = isAutoWin ? 0.8f : 0.7f + (float)_random.NextDouble() * 0.6f;
            FightResult result = new FightResult();
            result.OpFightPower = Math.Max(1, (int)(power * ratio));
            result.OpLoseRate = (float)power / result.OpFightPower;
            return result;
        }
    }
}
