/*
 * Each row of the world boss damage ranking is driven by this component. Awake resolves the row's
 * child widgets by name, and the protected fields then hold them for the two refresh methods.
 * RefreshUI fills the row from a ranked attender's data. RefreshMeNoRank fills it from the local
 * player's singleton managers and shows localized text where the rank would go. Both refresh
 * methods use fields that are only set in LoadContent, so they must not run before Awake.
 */
using UnityEngine;

using FensaVel.UI;
using IxdeZo.Data;

namespace IxdeZo.UI
{
    public class WorldBossRankItemUI : MonoBehaviour
    {
        /// <summary>
        /// LoadContent runs here, once, when the component wakes. Both refresh methods read the
        /// fields it sets, so calling either of them earlier dereferences null fields.
        /// </summary>
        protected virtual void Awake()
        {
            LoadContent();
        }

        protected GameObject HeroName;

        protected UILabel label_damage;

        protected UISprite headIcon;

        protected UISprite headFrame;

        protected UISprite honorSprite;

        protected UILabel label_privilege;

        protected GameObject privilege;

        protected UILabel label_rank;

        protected UILabel label_power;

        protected UILabel label_guildName;

        #region 接口

        /// <summary>
        /// Each widget is found by its child name through MMUIHelper.FindDeepChild. Both refresh
        /// methods use every field set here, so an override that skips the base call must set them
        /// itself.
        /// </summary>
        protected virtual void LoadContent()
        {
            // Only the GameObject is kept; each refresh fetches HeroNameUI from it again.
            HeroName = MMUIHelper.FindDeepChild(gameObject, "HeroName").gameObject;

            label_damage = MMUIHelper.FindDeepChild<UILabel>(gameObject, "label_damage");

            headIcon = MMUIHelper.FindDeepChild<UISprite>(gameObject, "headIcon");

            headFrame = MMUIHelper.FindDeepChild<UISprite>(gameObject, "headFrame");

            label_privilege = MMUIHelper.FindDeepChild<UILabel>(gameObject, "label_privilege");
            privilege = MMUIHelper.FindDeepChild(gameObject, "privilege").gameObject;

            honorSprite = MMUIHelper.FindDeepChild<UISprite>(gameObject, "sprite_honour");

            label_rank = MMUIHelper.FindDeepChild<UILabel>(gameObject, "label_rank");
            label_guildName = MMUIHelper.FindDeepChild<UILabel>(gameObject, "label_guildName");
            label_power = MMUIHelper.FindDeepChild<UILabel>(gameObject, "label_power");
        }

        

        /// <summary>
        /// The row is filled from one attender record. The rank is shown as a medal sprite for
        /// ranks 1 to 3 and as plain text for any other value, including 0 or negative ranks. For
        /// example, damageRank 2 shows the honour sprite "5.5_2_2" with the rank label hidden, and
        /// damageRank 7 hides the sprite and writes "7".
        /// </summary>
        public virtual void RefreshUI(WorldAttenderInfo info)
        {
            label_damage.text = LocalizationHelper.FormatString("LOCAL_TEXT_CS_141", info.WorldBossDamage.ToString());

            HeroName.GetComponent<HeroNameUI>().RefreshName(info.UserHeroName, info.RebornLevel, info.CardType, (int)info.CurLevel);
            headIcon.spriteName = HeroUIUtil.GetHeroHeadIconName(info.HeroType);
            headFrame.spriteName = HeroUIUtil.GetHeadFrameSpriteName(info.FrameID);
            label_privilege.text = "VIP" + info.Privilege.ToString();
            // The VIP badge is shown only when Privilege is above 0. Its label text is written
            // either way.
            privilege.SetActive(info.Privilege > 0);
            label_power.text = LocalizationHelper.FormatString("LOCAL_TEXT_CS_70", ": " + info.FightPower.ToString());
            label_guildName.text = info.guildName;
            // The row is reset to its medal state first, so a reused row that showed a number last
            // time does not keep that number visible for ranks 1 to 3.
            label_rank.gameObject.SetActive(false);
            honorSprite.gameObject.SetActive(true);
            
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

        /// <summary>
        /// The same row is filled for the local player, with no rank entry. Damage, name, level,
        /// head, frame, VIP and power are read from the singleton managers instead of a record. The
        /// card type passed on is CurrentUserType minus one, so a user type of 1 arrives as 0.
        /// </summary>
        public void RefreshMeNoRank()
        {
            label_damage.text = LocalizationHelper.FormatString("LOCAL_TEXT_CS_141", WorldBossManager.Instance.MyTotalDamage.ToString());

            HeroName.GetComponent<HeroNameUI>().RefreshName(User.Me.CurHero.UserHeroName, (int)UpgradeManager.Instance.ReBornLevel,
                                                            (int)MonthCardManager.Instance.CurrentUserType - 1, (int)User.Me.CurHero.CurLevel);
            headIcon.spriteName = HeroUIUtil.GetHeroHeadIconName(User.Me.CurHero.HeroType);
            headFrame.spriteName = HeroUIUtil.GetHeadFrameSpriteName(User.Me.CurHero.FrameID);
            label_privilege.text = "VIP" + PrivilegeManager.Instance.UserPrivilege;
            privilege.SetActive((int)PrivilegeManager.Instance.UserPrivilege > 0);
            label_power.text = LocalizationHelper.FormatString("LOCAL_TEXT_CS_70", "：" + User.Me.CurHero.TotalPower);
            // The guild name is cleared when the player has no guild, so a reused row does not
            // show an earlier name.
            if (GuildDataManager.Instance.MyCurrentGuildStatus.IsInGuild)
            {
                label_guildName.text = GuildDataManager.Instance.MyCurrentGuildStatus.BasicGuildData.GuildName;
            }
            else
            {
                label_guildName.text = string.Empty;
            }
            // Only the last pair of toggles decides the final state: the rank label is visible,
            // the honour sprite is hidden, and the label holds localized text instead of a number.
            label_rank.gameObject.SetActive(false);
            honorSprite.gameObject.SetActive(true);
            label_rank.gameObject.SetActive(true);
            honorSprite.gameObject.SetActive(false);
            label_rank.text = LocalizationHelper.FormatString("LOCAL_TEXT_CS_34");
        }

        

        #endregion
    }
}
