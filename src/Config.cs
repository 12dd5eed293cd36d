/// <summary>
/// The battle's fixed numbers: the hero's attack interval, how long a world or guild boss fight
/// lasts, and how much harder a critical hit strikes; and the effects that skills and buffs show.
/// </summary>
public class Config : Singleton<Config>
{
    public float HeroAttackInterval = 0.2f;
    public float BossFightSeconds = 30f;
    public float CritMultiple = 2f;
    public System.Collections.Generic.List<SkillBehaviorData> SkillBehaviorDataList = new System.Collections.Generic.List<SkillBehaviorData>();
    public System.Collections.Generic.List<RoleEffectData> RoleEffectDataList = new System.Collections.Generic.List<RoleEffectData>();

    /// <summary>How a skill effect shows: its effect objects, its range and when its hit lands.</summary>
    public class SkillBehaviorData
    {
        public RoleSkillEffect SkillEffect;
        public string FxName;
        public string HitFxName;
        public bool HitToBase;
        public float SkillRange;
        public float HitFxFixTime;
    }

    /// <summary>A buff's effect object and where it sits on the role.</summary>
    public class RoleEffectData
    {
        public IxdeZo.Data.RoleBehaviourFxEnum FxEnum;
        public string FxObjName;
        public IxdeZo.Data.RoleEffectPos EffectPos;
    }

    /// <summary>The skill effect's row, or null where none is set.</summary>
    public SkillBehaviorData GetSkillBehaviorData(RoleSkillEffect effect)
    {
        return SkillBehaviorDataList.Find(d => d.SkillEffect == effect);
    }

    public RoleEffectData GetRoleEffect(IxdeZo.Data.RoleBehaviourFxEnum fxEnum)
    {
        return RoleEffectDataList.Find(d => d.FxEnum == fxEnum);
    }
}
