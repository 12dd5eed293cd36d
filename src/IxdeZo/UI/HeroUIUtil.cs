using IxdeZo.Data;

namespace IxdeZo.UI
{
    /// <summary>
    /// Texts about heroes for the UI.
    /// </summary>
    public static class HeroUIUtil
    {
        /// <summary>
        /// The hero class's name (the HeroType name; no localized text names the classes).
        /// </summary>
        public static string GetHeroTypeDes(HeroType type)
        {
            return type.ToString();
        }

        /// <summary>
        /// The class's nickname for the upgrade level, or its name below level 1.
        /// </summary>
        public static string GetHeroTypeDes(HeroType type, int upgradeLevel)
        {
            return Singleton<UpgradeManager>.Instance.GetHeroNickName(type, upgradeLevel);
        }

        /// <summary>
        /// The classes that may wear a fashion (the MatchedHeroType name, as for the classes).
        /// </summary>
        public static string GetMatchTypeDes(MatchedHeroType type)
        {
            return type.ToString();
        }

        /// <summary>
        /// The head sprite of the hero's class (as the chat's player card shows it).
        /// </summary>
        public static string GetHeroHeadIconName(HeroType type)
        {
            switch (type)
            {
                case HeroType.Knight: return "ding_2_1";
                case HeroType.Warrior: return "ding_2_2";
                case HeroType.Archer: return "ding_2_3";
                default: return "ding_2_4";
            }
        }

        /// <summary>
        /// The sprite of a head frame by its id.
        /// </summary>
        public static string GetHeadFrameSpriteName(int frameId)
        {
            return "headFrame_" + frameId;
        }

        /// <summary>
        /// The head sprite of the hero's class.
        /// </summary>
        public static string GetHeroHeadIconName(HeroInfo hero)
        {
            return GetHeroHeadIconName(hero.HeroType);
        }
    }
}
