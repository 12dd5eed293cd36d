/*
 * Holds one role's battle attributes and skills as settable properties. RoleDataManager fills them
 * from a hero or a monster row; RoleCpt reads MaxHP, AttackInterval and Height, and
 * RoleManagerLogic reads Attack, Armour, Arp and Crit to work out damage.
 */
using System.Collections.Generic;
using IxdeZo.Data;
using IxdeZo.DataInterface;
using IxdeZo.Skill;

namespace IxdeZo.Role
{
    /// <summary>
    /// A role's attributes in battle (RoleDataManager makes them) and its skills.
    /// </summary>
    public class RoleData : IRoleData
    {
        public string RoleName { get; set; }
        public RoleTypeEnum RoleType { get; set; }
        public float MoveSpeed { get; set; }
        public float AttackInterval { get; set; }
        public int RoleID { get; set; }
        public int RoleLevel { get; set; }
        public float ScaleValue { get; set; }
        /// <summary>
        /// Built anew from Skills on each read, so adding to the returned list changes no skill;
        /// entries carry no level or cool-down.
        /// </summary>
        public List<ISkillData> MySkillList { get { return Skills.ConvertAll(s => s.SkillBaseData); } }
        public List<IPetData> MyPetList { get; set; } = new List<IPetData>();
        public List<IGeniusData> MyGeniusList { get; set; } = new List<IGeniusData>();
        public List<JewelSkillInfo> MyJewelSkillList { get; set; } = new List<JewelSkillInfo>();
        public float Height { get; set; }
        public float ColliderRadius { get; set; }
        public int MaterialID { get; set; }
        public RoleFightMode FightMode { get; set; }
        public float ShootRange { get; set; }
        public float MaxHP { get; set; }
        public float Attack { get; set; }
        public DamageType DamageType { get; set; }
        public float Armour { get; set; }
        public float MagicRes { get; set; }
        public float Dodge { get; set; }
        public float Hit { get; set; }
        public float Tenacity { get; set; }
        public float Crit { get; set; }
        public float Arp { get; set; }
        public float Mgp { get; set; }

        /// <summary>
        /// Each entry's SkillCDRemain is counted down by RoleCpt.Update; a new hero role reuses the
        /// old entries, so cool-downs carry over.
        /// </summary>
        public List<RoleSkillData> Skills = new List<RoleSkillData>();
    }
}
