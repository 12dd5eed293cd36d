using IxdeZo.Data;

namespace IxdeZo.UI
{
    /// <summary>
    /// The guild battle map's looks and texts for a building: its sprite (ours or the enemy's,
    /// standing or destroyed), the bonus it gives its guards and its description.
    /// </summary>
    public static class GuildBattleUIUtil
    {
        public static string GetCommonSpriteName(BuildingDetailInfo info)
        {
            return "guildBattle_build" + (int)info.BuildingType + (info.BuildingID > 5 ? "_e" : "_o");
        }

        public static string GetDestroyedSpriteName(BuildingDetailInfo info)
        {
            return GetCommonSpriteName(info) + "_destroyed";
        }

        /// <summary>The guards' bonus: the castle's is the greatest, the camp's and the watch tower's the least.</summary>
        public static string GetBonusString(BuildingDetailInfo info)
        {
            switch (info.BuildingType)
            {
                case BuildingTypeEnum.城堡:
                    return "+20%";
                case BuildingTypeEnum.兵营:
                case BuildingTypeEnum.铁匠铺:
                    return "+15%";
                default:
                    return "+10%";
            }
        }

        public static string GetBuildInsString(BuildingDetailInfo info)
        {
            return LocalizationHelper.FormatString("GuildBattleBuildIns_" + (int)info.BuildingType);
        }
    }
}
