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
        /// The sprite of a head frame by its id.
        /// </summary>
        public static string GetHeadFrameSpriteName(int frameId)
        {
            return "headFrame_" + frameId;
        }
    }
}
