/*
 * Shows a read-only card of another player's hero from the PvpSimpleInfo passed under "Hero".
 * LoadContent stores the five widgets and OnInitialize wires the close button. Each opening
 * overwrites every field, so nothing carries over from an earlier hero.
 */
using System.Collections;
using FensaVel.UI;
using IxdeZo.Data;

namespace IxdeZo.UI
{
    /// <summary>
    /// Another player's hero (a getSimpleInfo reply, under "Hero"): its head, name, class, level,
    /// power and guild.
    /// </summary>
    public class CommonHeroInfoPopupUI : MMUIBaseWindow
    {
        private UISprite headIcon;
        private UILabel label_name;
        private UILabel label_heroType;
        private UILabel label_power;
        private UILabel label_guildName;

        public override void LoadContent()
        {
            headIcon = MMUIHelper.FindDeepChild<UISprite>(gameObject, "headIcon");
            label_name = MMUIHelper.FindDeepChild<UILabel>(gameObject, "label_name");
            label_heroType = MMUIHelper.FindDeepChild<UILabel>(gameObject, "label_heroType");
            label_power = MMUIHelper.FindDeepChild<UILabel>(gameObject, "label_power");
            label_guildName = MMUIHelper.FindDeepChild<UILabel>(gameObject, "label_guildName");
        }

        public override void OnInitialize()
        {
            UIEventListener.Get(MMUIHelper.FindDeepChild(gameObject, "btn_close").gameObject).onClick = go =>
                MMUIManager.Instance.CloseWindow("CommonHeroInfoPopup");
        }

        public override void OnWindowOpen(Hashtable hash, MMUIWindowInfo windowInfoData)
        {
            base.OnWindowOpen(hash, windowInfoData);
            PvpSimpleInfo hero = hash["Hero"] as PvpSimpleInfo;
            headIcon.spriteName = HeroUIUtil.GetHeroHeadIconName(hero.HeroType);
            // A hero with CurLevel 35 shows its UserHeroName followed by " Lv35".
            label_name.text = hero.UserHeroName + " Lv" + hero.CurLevel;
            // The class text is built from both HeroType and TotalLevel, not from the type alone.
            label_heroType.text = HeroUIUtil.GetHeroTypeDes(hero.HeroType, hero.TotalLevel);
            label_power.text = hero.FightPower.ToString();
            label_guildName.text = hero.GuildName;
        }
    }
}
