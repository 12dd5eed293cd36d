using System.Collections.Generic;
using IxdeZo.Data;
using IxdeZo.DataInterface;
using IxdeZo.Role;
using IxdeZo.Skill;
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
        /// <summary>
        /// The team mate's hero (SecretStageManager.MyTeammate), as strong as a hero of its level
        /// without points or equipment; none without a team mate.
        /// </summary>
        public List<RoleData> GiveMeFriendHero()
        {
            FriendInfo mate = Singleton<SecretStageManager>.Instance.MyTeammate;
            List<RoleData> friends = new List<RoleData>();
            if (mate != null)
            {
                friends.Add(new RoleData { RoleName = mate.Name, RoleType = RoleTypeEnum.Hero, RoleLevel = mate.CurLevel, AttackInterval = Singleton<Config>.Instance.HeroAttackInterval, MaxHP = 100f + 20f * mate.CurLevel, Attack = 10f + 3f * mate.CurLevel, Armour = 2f * mate.CurLevel });
            }
            return friends;
        }

        /// <summary>
        /// Three of the chosen realm's monsters, a level stronger for each layer passed.
        /// </summary>
        public List<RoleData> GiveMeSomeSecretMonster()
        {
            TeamSecretInfo secret = Singleton<SecretStageManager>.Instance.CurrentSecretInfo;
            MonsterInfo monster = Singleton<MonsterManager>.Instance.GetMonsterCopyByID(secret.MonsterId);
            List<RoleData> monsters = new List<RoleData>();
            for (int i = 0; i < 3; i++)
            {
                monsters.Add(RoleDataManager.FromMonster(monster, secret.MonLevel + secret.CurrentLayer));
            }
            return monsters;
        }

        public List<RoleData> GiveMeSecretBoss()
        {
            TeamSecretInfo secret = Singleton<SecretStageManager>.Instance.CurrentSecretInfo;
            return new List<RoleData> { RoleDataManager.FromMonster(Singleton<MonsterManager>.Instance.GetMonsterCopyByID(secret.BossId), secret.MonLevel + secret.CurrentLayer) };
        }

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
