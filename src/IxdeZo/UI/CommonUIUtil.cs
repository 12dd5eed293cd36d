/*
 * Maps reward types and district states to UI resources: sprite names for reward and district
 * icons, and localized description text for districts. Each mapping is a switch, and any value it
 * does not list returns an empty string.
 */
using IxdeZo.Data;

namespace IxdeZo.UI
{
    public class CommonUIUtil
    {
        public static string GetCommonSpriteName(CommonRewardType type)
        {
            switch (type)
            {
                case CommonRewardType.Diamond:
                    return "dj_zs";
                case CommonRewardType.Gold:
                    return "dj_jb";
                case CommonRewardType.Honour:
                    return "dj_ry";
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Busy and Full return the same sprite name, so these two states share an icon and differ
        /// only in the text from GetDistrictStateDes. Unlisted states return an empty string.
        /// </summary>
        public static string GetDistrictStateSN(DistrictState state)
        {
            switch (state)
            {
                case DistrictState.Free:
                    return "3.1_5_1";
                case DistrictState.Busy:
                    return "3.1_5_2";
                case DistrictState.Full:
                    return "3.1_5_2";
                case DistrictState.Close:
                    return "3.1_5_3";
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Each listed state is formatted from its own localization key. Unlisted values return an
        /// empty string, not null.
        /// </summary>
        public static string GetDistrictStateDes(DistrictState state)
        {
            switch (state)
            {
                case DistrictState.Free:
                    return LocalizationHelper.FormatString("LOCAL_TEXT_CS_675");
                case DistrictState.Busy:
                    return LocalizationHelper.FormatString("LOCAL_TEXT_CS_676");
                case DistrictState.Full:
                    return LocalizationHelper.FormatString("LOCAL_TEXT_CS_677");
                case DistrictState.Close:
                    return LocalizationHelper.FormatString("LOCAL_TEXT_CS_678");
                default:
                    return string.Empty;
            }
        }
    }
}
