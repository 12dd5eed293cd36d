/*
 * Fills one row of the guild boss damage ranking with a member's hero type, damage, name, guild
 * role, head icon, frame, VIP level and rank, and defines the data item that wraps a guild's
 * ranking entry for a looping scroll list. Awake finds the child widgets, and RefreshUI is called
 * afterwards with a GuildMemberInfo. Both are virtual so a subclass can change the lookup or the
 * filling.
 */
using UnityEngine;
using IxdeZo.Data;
using FensaVel;
using FensaVel.UI;
using DG.Tweening;
using CodeStage.AntiCheat.ObscuredTypes;
using IxdeZo.Utils;

namespace IxdeZo.UI
{
    public class GuildBossDamagePRankItem : MonoBehaviour
    {
        protected GameObject HeroName;
        protected UILabel label_heroType;
        protected UILabel label_damage;
        protected UISprite headIcon;
        protected UISprite headFrame;
        protected UISprite honorSprite;
        protected UILabel label_privilege;
        protected GameObject privilege;
        protected UILabel label_author;
        protected UILabel label_rank;

        protected virtual void Awake()
        {
            LoadContent();
        }

        //加载Content
        protected virtual void LoadContent()
        {
            HeroName = MMUIHelper.FindDeepChild(gameObject, "HeroName").gameObject;
            label_heroType = MMUIHelper.FindDeepChild<UILabel>(gameObject, "label_heroType");
            label_damage = MMUIHelper.FindDeepChild<UILabel>(gameObject, "label_damage");
            label_author = MMUIHelper.FindDeepChild<UILabel>(gameObject, "label_author");
            headIcon = MMUIHelper.FindDeepChild<UISprite>(gameObject, "headIcon");
            headFrame = MMUIHelper.FindDeepChild<UISprite>(gameObject, "headFrame");
            label_privilege = MMUIHelper.FindDeepChild<UILabel>(gameObject, "label_privilege");
            privilege = MMUIHelper.FindDeepChild(gameObject, "privilege").gameObject;
            honorSprite = MMUIHelper.FindDeepChild<UISprite>(gameObject, "sprite_honour");
            label_rank = MMUIHelper.FindDeepChild<UILabel>(gameObject, "label_rank");
        }

        public virtual void RefreshUI(GuildMemberInfo info)
        {
            label_heroType.text = MMUIHelper.BuildString(HeroUIUtil.GetHeroTypeDes(info.HeroType, info.TotalLevel));
            label_damage.text = LocalizationHelper.FormatString("LOCAL_TEXT_CS_141", info.GuildBossDamage.ToString());
            HeroName.GetComponent<HeroNameUI>().RefreshName(info.UserHeroName, info.RebornLevel, info.CardType, (int)info.CurLevel);
            // Only leader, vice leader and member set the role label; any other value leaves the
            // text it had.
            switch (info.MemberAuthor)
            {
                case GuildAuthor.Leader:
                    label_author.text = LocalizationHelper.FormatString("LOCAL_TEXT_CS_142");
                    break;
                case GuildAuthor.ViceLeader:
                    label_author.text = LocalizationHelper.FormatString("LOCAL_TEXT_CS_143");
                    break;
                case GuildAuthor.Member:
                    label_author.text = LocalizationHelper.FormatString("LOCAL_TEXT_CS_144");
                    break;
                default:
                    break;
            }
            headIcon.spriteName = HeroUIUtil.GetHeroHeadIconName(info.HeroType);
            headFrame.spriteName = HeroUIUtil.GetHeadFrameSpriteName(info.FrameID);
            label_privilege.text = "VIP" + info.Privilege.ToString();
            // The VIP badge is shown only for a privilege level above zero, though its label is
            // set either way.
            privilege.SetActive(info.Privilege > 0);

            // Both rank widgets are reset before branching so a row refreshed with another rank
            // doesn't keep the previous one visible.
            label_rank.gameObject.SetActive(false);
            honorSprite.gameObject.SetActive(true);
            // Ranks 1 to 3 show the honour sprite; any other rank, including 0 or a negative
            // value, shows the number in label_rank instead.
            if (info.damageRank == 1)
            {
                honorSprite.spriteName = "5.5_2_1";
            }
            else if (info.damageRank == 2)
            {
                honorSprite.spriteName = "5.5_2_2";
            }
            else if (info.damageRank == 3)
            {
                honorSprite.spriteName = "5.5_2_3";
            }
            else
            {
                label_rank.gameObject.SetActive(true);
                honorSprite.gameObject.SetActive(false);
                label_rank.text = info.damageRank.ToString();
            }
        }
    }

    /// <summary>
    /// 公会Boss排行榜数据类
    /// </summary>
    public class GuildBossRankScrollData : FensaVel.UI.LoopItemData
    {
        /// <summary>
        /// The guild-level ranking entry this scroll item carries, set by the constructor from the
        /// given object.
        /// </summary>
        public IxdeZo.Data.GuildBossGuildRankShowData guildData;

        public GuildBossRankScrollData(IxdeZo.Data.GuildBossGuildRankShowData sourceData)
        {
            this.guildData = sourceData;
        }
    }
}
