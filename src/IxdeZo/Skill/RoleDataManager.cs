using System.Collections.Generic;
using IxdeZo.Data;
using IxdeZo.DataInterface;
using IxdeZo.Role;

namespace IxdeZo.Skill
{
    /// <summary>
    /// Makes the battle's role data: the hero's from its level, points, equipment and slotted
    /// skills, a monster's from its row and the stage's level, a PvP opponent's from its hero data.
    /// Me is the hero's.
    /// </summary>
    public static class RoleDataManager
    {
        public static RoleData Me = new RoleData();

        public static RoleData FromHero(HeroInfo hero, RoleTypeEnum side)
        {
            var data = new RoleData
            {
                RoleName = hero.UserHeroName,
                RoleType = side,
                RoleLevel = hero.CurLevel,
                AttackInterval = Singleton<Config>.Instance.HeroAttackInterval,
                MaxHP = 100f + 20f * hero.CurLevel + 10f * hero.UserAttri.Stamina,
                Attack = 10f + 3f * hero.CurLevel + 2f * hero.UserAttri.Strength,
                Armour = 2f * hero.CurLevel,
                Crit = hero.UserAttri.Luck,
            };
            foreach (EquipInfo equip in hero.EquipedList.Values)
            {
                if (equip == null)
                {
                    continue;
                }
                SLAttribute attribute = equip.FinalAttribute;
                data.MaxHP += attribute.HP;
                data.Attack += attribute.PhyAttack + attribute.MagAttack;
                data.Armour += attribute.Armour;
                data.Crit += attribute.Critical;
            }
            foreach (SkillInfo skill in hero.SkillSlotInfo.Values)
            {
                if (skill != null)
                {
                    data.Skills.Add(new RoleSkillData(LocalData.Instance.SkillDataList.Find(t => t.ID == skill.Id), skill.CurrentLevel));
                }
            }
            return data;
        }

        /// <summary>
        /// The hero's power: its role's attributes counted as equipment's are (EquipManager.GetPoint
        /// by the attribute point table), each slotted genius's level times its quality's value in
        /// the genius power table, and the power of the pets in its assist slots.
        /// </summary>
        public static float GetPower(HeroInfo hero)
        {
            RoleData role = FromHero(hero, RoleTypeEnum.Hero);
            bool physical = role.DamageType == DamageType.PhysicalDamage;
            float power = Singleton<EquipManager>.Instance.GetPoint(new SLAttribute
            {
                HP = role.MaxHP, PhyAttack = physical ? role.Attack : 0f, MagAttack = physical ? 0f : role.Attack,
                Critical = role.Crit, Armour = role.Armour, MagicRes = role.MagicRes, Dodge = role.Dodge,
                Hit = role.Hit, Tenacity = role.Tenacity, Arp = role.Arp, Mgp = role.Mgp,
            });
            foreach (GeniusInfo genius in hero.GeniusSlotInfo.Values)
            {
                if (genius != null)
                {
                    power += LocalData.Instance.GeniusPowerList.Find(t => t.QualityLevel == genius.QualityLevel).Value * genius.CurLevel;
                }
            }
            foreach (PetInfo pet in Singleton<PetManager>.Instance.CurrentPetSlot.Values)
            {
                if (pet != null)
                {
                    power += pet.FightPower;
                }
            }
            return power;
        }

        /// <summary>
        /// Each level past the first adds a tenth of the row's HP, attack and armour.
        /// </summary>
        public static RoleData FromMonster(MonsterInfo monster, int level)
        {
            float scale = 1f + 0.1f * (level - 1);
            return new RoleData
            {
                RoleName = monster.ShowName,
                RoleType = RoleTypeEnum.Enemy,
                RoleID = monster.ID,
                RoleLevel = level,
                AttackInterval = monster.AttackInterval,
                MaxHP = monster.MaxHP * scale,
                Attack = monster.Attack * scale,
                Armour = monster.Armour * scale,
            };
        }
    }
}
