using FensaVel.UI;

namespace IxdeZo.Data
{
    /// <summary>
    /// The rewards of fighting the current stage for a time without the player: per minute one
    /// clear's experience and gold of the current stage, and one piece of the stage's equipment
    /// per hour. A fast fight pays FastFightMinutes of them at once and shows them in
    /// OfflineBonusPopup.
    /// </summary>
    public class OfflineBonusManager : Singleton<OfflineBonusManager>
    {
        public const int FastFightMinutes = 120;

        /// <summary>
        /// The bonus earned while away, kept until the player is shown it; null while there is none.
        /// </summary>
        public OfflineBonusInfo CachedOfflineBonus;

        public OfflineBonusInfo GetBonus(float totalMin)
        {
            StageInfo stage = Singleton<StageManager>.Instance.CurrentStage;
            OfflineBonusInfo bonus = new OfflineBonusInfo();
            bonus.totalMin = totalMin;
            bonus.hour = (int)totalMin / 60;
            bonus.min = (int)totalMin % 60;
            bonus.Exp = stage.ClearExpBonus * totalMin;
            bonus.Gold = stage.ClearGoldBonus * totalMin;
            if (Singleton<StageManager>.Instance.CurDropList.Count > 0)
            {
                for (int i = 0; i < bonus.hour; i++)
                {
                    bonus.EquipList.Add(Singleton<EquipManager>.Instance.CreateEquip(stage.EDropLevel, EquipColor.White));
                }
            }
            return bonus;
        }

        /// <summary>
        /// Pays a fast fight's bonus to the hero, counts the fast fight and shows the bonus.
        /// </summary>
        public void GetFastFightBonus()
        {
            OfflineBonusInfo bonus = GetBonus(FastFightMinutes);
            HeroInfo hero = User.Me.CurHero;
            hero.AddExp(bonus.Exp);
            hero.Gold += bonus.Gold;
            foreach (EquipInfo equip in bonus.EquipList)
            {
                hero.ForceAddEquipToBag(equip, RewardSourceType.Other, false);
            }
            hero.SaveCommonData();
            hero.SaveEquipData();
            Singleton<GameStatisticsData>.Instance.TotalFastFightNum++;
            Singleton<GameStatisticsData>.Instance.Save();
            Singleton<MMUIManager>.Instance.OpenWindow("OfflineBonusPopup", MMUIHelper.Hash("BonusData", bonus));
        }
    }
}
