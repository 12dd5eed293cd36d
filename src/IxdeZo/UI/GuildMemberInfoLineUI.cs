/*
 * Fills one row of the guild member list and handles its buttons. Awake finds the child widgets by
 * name and wires the friend button, the info button and a click on the row itself. InitMemberLine
 * writes the member's fields, sets which buttons show, and stores the member record that all three
 * click handlers read. A row must therefore be filled before any of its clicks can refer to a
 * member.
 */
using UnityEngine;
using IxdeZo.Data;
using FensaVel.UI;
using IxdeZo.UI;

namespace IxdeZo.UI
{
    public class GuildMemberInfoLineUI : MonoBehaviour
    {
        UILabel name;
        UILabel lvl;
        UILabel author;
        UILabel heroType;
        UILabel heroPower;
        UILabel lastIn;
        UILabel bossDamage;
        GameObject btn_makeFriend;
        GameObject btn_info;
        GameObject vipK;
        UISprite heroIcon;
        UISprite heroLine;
        UILabel vipLabel;
        /// <summary>
        /// Set only at the end of InitMemberLine; the click handlers read its HeroUUID or pass it
        /// on.
        /// </summary>
        public GuildMemberInfo thisData;

        void Awake(){
            // LoadContent must run before the listeners are attached, because the button fields
            // stay unset until it finds them.
            LoadContent();
            UIEventListener.Get(btn_makeFriend).onClick = OnFriendButtonClick;
            UIEventListener.Get(btn_info).onClick = OnInfoButtonClick;
            UIEventListener.Get(gameObject).onClick   = OnDetailInfoClick;
        }

        void  LoadContent(){
            name = MMUIHelper.FindDeepChild(gameObject, "label_name").gameObject.GetComponent<UILabel>();
            lvl = MMUIHelper.FindDeepChild(gameObject, "label_level").gameObject.GetComponent<UILabel>();
            author = MMUIHelper.FindDeepChild(gameObject, "label_author").gameObject.GetComponent<UILabel>();
            heroType = MMUIHelper.FindDeepChild(gameObject, "label_heroType").gameObject.GetComponent<UILabel>();
            heroPower = MMUIHelper.FindDeepChild(gameObject, "label_power").gameObject.GetComponent<UILabel>();
            lastIn = MMUIHelper.FindDeepChild(gameObject, "label_lastIn").gameObject.GetComponent<UILabel>();
            bossDamage = MMUIHelper.FindDeepChild(gameObject, "totalDMGlabel").gameObject.GetComponent<UILabel>();
            btn_makeFriend = MMUIHelper.FindDeepChild(gameObject, "btn_friend").gameObject;
            btn_info = MMUIHelper.FindDeepChild(gameObject, "btn_info").gameObject;
            vipK = MMUIHelper.FindDeepChild(gameObject, "vip").gameObject;
            heroIcon = MMUIHelper.FindDeepChild(gameObject, "headIcon").gameObject.GetComponent<UISprite>();
            heroLine = MMUIHelper.FindDeepChild(gameObject, "headLine").gameObject.GetComponent<UISprite>();
            vipLabel = MMUIHelper.FindDeepChild(gameObject, "viplabel").gameObject.GetComponent<UILabel>();
        }

        public void InitMemberLine(GuildMemberInfo data){
            name.text = data.UserHeroName;
            lvl.text = "Lv" + data.CurLevel.ToString();

            // Only the three listed ranks set the text; any other value keeps the row's previous
            // title.
            switch (data.MemberAuthor){
                case GuildAuthor.Leader:
                    author.text = LocalizationHelper.FormatString("LOCAL_TEXT_CS_142");
                    break;
                case GuildAuthor.ViceLeader:
                    author.text = LocalizationHelper.FormatString("LOCAL_TEXT_CS_143");
                    break;
                case GuildAuthor.Member:
                    author.text = LocalizationHelper.FormatString("LOCAL_TEXT_CS_144");
                    break;
            }

            heroType.text = LocalizationHelper.FormatString("LOCAL_TEXT_CS_88", HeroUIUtil.GetHeroTypeDes(data.HeroType, data.TotalLevel));

            // The power figure is joined to ": " before formatting, so a FightPower of 1200 is
            // passed as ": 1200".
            heroPower.text = LocalizationHelper.FormatString("LOCAL_TEXT_CS_70", ": " + data.FightPower);

            lastIn.text = LocalizationHelper.FormatString("LOCAL_TEXT_CS_131", TimeViewHelper.GetTimeString(data.OffLineTime));

            bossDamage.text = LocalizationHelper.FormatString("LOCAL_TEXT_CS_173", data.GuildBossDamage.ToString());

            // Hero types without a case keep the icon set earlier.
            switch (data.HeroType){
                case HeroType.Archer:
                    heroIcon.spriteName = "ding_2_3";
                    break;
                case HeroType.Warrior:
                    heroIcon.spriteName = "ding_2_2";
                    break;
                case HeroType.Mage:
                    heroIcon.spriteName = "ding_2_4";
                    break;
                case HeroType.Knight:
                    heroIcon.spriteName = "ding_2_1";
                    break;
            }

            // Hidden first so a refilled row does not keep a previous member's VIP mark. A
            // Privilege of 3 shows "VIP3", while 0 or less keeps it hidden.
            vipK.SetActive(false);
            if (data.Privilege > 0){
                vipK.SetActive(true);
                vipLabel.text = "VIP" + data.Privilege.ToString();
            }

            btn_makeFriend.SetActive(true);
            // The player's own row gets no friend request button.
            if (data.HeroUUID == User.Me.CurHero.HeroUUID){
                btn_makeFriend.SetActive(false);
            }

            btn_info.SetActive(true);
            // The info button shows for every rank except plain members, judged by the viewer's
            // rank rather than the listed member's.
            if (Singleton<GuildDataManager>.Instance.MyCurrentGuildStatus.MyAuthor == GuildAuthor.Member){
                btn_info.SetActive(false);
            }

            heroLine.spriteName = HeroUIUtil.GetHeadFrameSpriteName(data.UpgradeLevel);

            thisData = data;
        }

        /// <summary>
        /// Only the UUID is filled in the FriendInfo sent with the request; the row click builds
        /// the same object to show a simple profile.
        /// </summary>
        void OnFriendButtonClick(GameObject btn){
            FriendInfo fInfo = new FriendInfo();
            fInfo.UUID = thisData.HeroUUID;
            Singleton<FriendsManager>.Instance.SendFriendRequest(fInfo);
        }

        void OnDetailInfoClick(GameObject btn){
            FriendInfo fInfo = new FriendInfo();
            fInfo.UUID = thisData.HeroUUID;
            Singleton<FriendsManager>.Instance.ShowSimpleInfo(fInfo);
        }

        void OnInfoButtonClick(GameObject btn){
            Singleton<MMUIManager>.Instance.OpenWindow("GuildMemberInfoPopup");
            // The popup is opened first, and then the member record is sent on the "Data" channel
            // tagged "memberPopup".
            Singleton<MessageManager>.Instance.CastEvent("Data", 1, thisData, "memberPopup");
        }
    }
}
