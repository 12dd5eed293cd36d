using System.Collections.Generic;

namespace IxdeZo.Data
{
    /// <summary>
    /// The extra shares of exp and gold that a clear pays, from the hero's running buffs.
    /// </summary>
    public static class BonusManager
    {
        public static Dictionary<BonusEnum, float> BonusDic = new Dictionary<BonusEnum, float>();

        public static void UpdateBonusDic()
        {
            float fastFight = Singleton<RoleSkillAndTalentManager>.Instance.CurFastFightBonus;
            BonusDic[BonusEnum.AllExtraExp] = fastFight;
            BonusDic[BonusEnum.AllExtraGold] = fastFight;
            BonusDic[BonusEnum.OfflineBonus] = 0f;
        }
    }
}
