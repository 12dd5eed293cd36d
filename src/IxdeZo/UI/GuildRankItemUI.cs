using UnityEngine;
using FensaVel.UI;
using IxdeZo.Data;

namespace IxdeZo.UI
{
    /// <summary>
    /// One row of the guild power ranking (and the page's own guild row): place, or a medal for
    /// the first three, badge, name, level and total power.
    /// </summary>
    public class GuildRankItemUI : MonoBehaviour
    {
        private UILabel label_rank;
        private UISprite sprite_honour;
        private UISprite guildIcon;
        private UILabel label_name;
        private UILabel label_level;
        private UILabel label_power;

        private void Awake()
        {
            label_rank = MMUIHelper.FindDeepChild<UILabel>(gameObject, "label_rank");
            sprite_honour = MMUIHelper.FindDeepChild<UISprite>(gameObject, "sprite_honour");
            guildIcon = MMUIHelper.FindDeepChild<UISprite>(gameObject, "guildIcon");
            label_name = MMUIHelper.FindDeepChild<UILabel>(gameObject, "label_name");
            label_level = MMUIHelper.FindDeepChild<UILabel>(gameObject, "label_level");
            label_power = MMUIHelper.FindDeepChild<UILabel>(gameObject, "label_power");
        }

        public void SetThisGuild(GuildTotalPowerInfo info)
        {
            bool medal = info.GuildRank > 0 && info.GuildRank <= 3;
            label_rank.gameObject.SetActive(!medal);
            sprite_honour.gameObject.SetActive(medal);
            label_rank.text = info.GuildRank.ToString();
            sprite_honour.spriteName = "5.5_2_" + info.GuildRank.ToString();
            guildIcon.spriteName = "5.8_tb_" + info.GuildIconID.ToString();
            label_name.text = info.GuildName;
            label_level.text = "Lv" + info.GuildLevel.ToString();
            label_power.text = info.GuildTotalPower.ToString();
        }

        /// <summary>
        /// Wraps one guild as an item of a loop scroll view.
        /// </summary>
        public class GuildInfoData : LoopItemData
        {
            public GuildTotalPowerInfo ThisGuildInfo;

            public GuildInfoData(GuildTotalPowerInfo info)
            {
                ThisGuildInfo = info;
            }
        }
    }
}
