namespace IxdeZo.Role
{
    /// <summary>
    /// A monster's role; ExtraFx says what its hits drop (coins or exp).
    /// </summary>
    public class Monster : RoleCpt
    {
        public enum MonsterExtraFx
        {
            None,
            Coin,
            Exp,
        }

        public MonsterExtraFx ExtraFx;
    }
}
