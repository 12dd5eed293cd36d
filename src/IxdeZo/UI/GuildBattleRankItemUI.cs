/*
 * Fills one ranking row from a GuildBattleRankInfo. The nested GuildBattleRankInfoData wraps a
 * guild as a loop scroll view item, and SetThisGuild writes its fields onto the row's child
 * widgets, found by name.
 */
using UnityEngine;
using IxdeZo.Data;
using FensaVel.UI;

namespace IxdeZo.UI
{
    /// <summary>
    /// A guild's row of the guild battle ranking: its rank (a medal for the first three), badge,
    /// name, district and score.
    /// </summary>
    public class GuildBattleRankItemUI : MonoBehaviour
    {
        public class GuildBattleRankInfoData : LoopItemData
        {
            public GuildBattleRankInfo ThisGuildInfo;

            public GuildBattleRankInfoData(GuildBattleRankInfo info)
            {
                ThisGuildInfo = info;
            }
        }

        public void SetThisGuild(GuildBattleRankInfo info)
        {
            UILabel rankLabel = MMUIHelper.FindDeepChild<UILabel>(gameObject, "label_rank");
            UISprite honour = MMUIHelper.FindDeepChild<UISprite>(gameObject, "sprite_honour");
            // Ranks 1 to 3 show the medal sprite and hide the number, so rank 2 gives sprite
            // "5.5_2_2", while rank 0 or 7 shows the label instead. Both texts are written either
            // way; only which one is visible changes.
            bool medal = info.Rank > 0 && info.Rank <= 3;
            rankLabel.gameObject.SetActive(!medal);
            honour.gameObject.SetActive(medal);
            rankLabel.text = info.Rank.ToString();
            honour.spriteName = "5.5_2_" + info.Rank.ToString();
            MMUIHelper.FindDeepChild<UISprite>(gameObject, "guildIcon").spriteName = "5.8_tb_" + info.GuildIconID.ToString();
            MMUIHelper.FindDeepChild<UILabel>(gameObject, "label_name").text = info.GuildName;
            MMUIHelper.FindDeepChild<UILabel>(gameObject, "label_district").text = info.District.ToString();
            MMUIHelper.FindDeepChild<UILabel>(gameObject, "label_score").text = info.Score.ToString();
        }
    }
}
