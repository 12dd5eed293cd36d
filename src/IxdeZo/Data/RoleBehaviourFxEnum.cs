namespace IxdeZo.Data
{
    /// <summary>
    /// The visual effects of a role (RoleFxCpt): one-off effects, drops, pickups and buffs.
    /// </summary>
    public enum RoleBehaviourFxEnum
    {
        Leech,
        Monster_LastFight,
        NormalHited,
        CriticalHited,
        HitMiss,
        HitAoe,
        Heal,
        Coin,
        Exp,
        Box,
        EatExp,
        EatCoin,
        EatBox,
        LevelUp,
        Teleport_Go,
        Teleport_Reach,
        RebornFx,
        Monster_Brood,
        Monster_MurlocSummon,
        Monster_Golem,
        Thunder,
        Pet_Heal,
        Gem_Sun,
        Pet_ReduceCD,
        Pet_Madness,
        Pet_LastFight,
        ChargeFinish,
        Stuned,
    }

    /// <summary>Where a buff's effect sits on its role.</summary>
    public enum RoleEffectPos
    {
        Base,
        Head,
    }

    /// <summary>A role model's size; small ones take an effect's "_Large" variant.</summary>
    public enum RoleModelSize
    {
        Normal,
        Small,
    }

    /// <summary>
    /// The role kinds as RoleFxCpt names them: the same values as RoleTypeEnum, which RoleData's
    /// RoleType holds.
    /// </summary>
    public static class RoleAttribType
    {
        public const RoleTypeEnum Hero = RoleTypeEnum.Hero;
    }
}
