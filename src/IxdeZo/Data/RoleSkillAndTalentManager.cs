using UnityEngine;

namespace IxdeZo.Data
{
    /// <summary>
    /// The buffs from talents and purchases on the hero: the fast fight's buff adds its share to
    /// the exp and gold that clears give until its time runs out.
    /// </summary>
    public class RoleSkillAndTalentManager : Singleton<RoleSkillAndTalentManager>
    {
        public float FastFightBonus;
        public float FastFightBuffEnd;

        public void TriggerFastFightBuff(float bonus, float seconds)
        {
            FastFightBonus = bonus;
            FastFightBuffEnd = Time.time + seconds;
        }

        public float CurFastFightBonus
        {
            get { return Time.time < FastFightBuffEnd ? FastFightBonus : 0f; }
        }
    }
}
