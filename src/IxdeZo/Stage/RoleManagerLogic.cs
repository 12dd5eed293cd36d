using IxdeZo.DataInterface;
using IxdeZo.Role;
using UnityEngine;

namespace IxdeZo.Stage
{
    /// <summary>
    /// The battle's numbers: a hit deals the attacker's attack, a skill its SkillValue times the
    /// attack plus its SkillFixDamage; armour takes its share (armour / (armour + 100)), and a
    /// critical hit (Crit in a hundred) strikes Config.CritMultiple times as hard.
    /// </summary>
    public class RoleManagerLogic
    {
        public void ProcessHit(HitMessage hitMessage)
        {
            Deal(hitMessage.From, hitMessage.To, hitMessage.From.RoleBehaviorData.Attack);
        }

        public void ProcessSkillHit(SkillMessage skillMessage)
        {
            ISkillData skill = skillMessage.Skill.SkillBaseData;
            Deal(skillMessage.From, skillMessage.To, skillMessage.From.RoleBehaviorData.Attack * skill.SkillValue + skill.SkillFixDamage);
        }

        private static void Deal(RoleCpt from, RoleCpt to, float power)
        {
            float armour = Mathf.Max(0f, to.RoleBehaviorData.Armour - from.RoleBehaviorData.Arp);
            float damage = power * 100f / (100f + armour);
            if (Random.Range(0f, 100f) < from.RoleBehaviorData.Crit)
            {
                damage *= Singleton<Config>.Instance.CritMultiple;
            }
            damage = Mathf.Max(1f, damage);
            if (from == Singleton<RoleManager>.Instance.Me)
            {
                Singleton<StageShell>.Instance.OnHeroDamage(damage < to.CurHP ? damage : to.CurHP);
            }
            to.TakeDamage(damage);
        }

    }
}
