namespace IxdeZo.Data
{
    /// <summary>
    /// The outcome of a fight decided without the battle field: the opponent's power and the chance
    /// that the hero loses.
    /// </summary>
    public class FightResult
    {
        public int OpFightPower;
        public float OpLoseRate;
    }
}
