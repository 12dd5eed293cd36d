/*
 * Shows one guild member as a row in the defense choose popup, filling the labels and head sprites
 * from a GuildMemberInfo. Clicking its button casts "ChooseOneGuardIn" on the "GuildWarUI" channel
 * with the member's HeroUUID under the key "guard", then closes "GuildBattleChooseDefensePopup".
 * GuildBattleBuildDetailPopupUI handles that event by adding the guard to its building.
 */
using UnityEngine;
using IxdeZo.Data;
using FensaVel.UI;

namespace IxdeZo.UI
{
	/// <summary>
	/// Defense member column UI.
	/// </summary>
	public class DefenseMemberColumnUI : MonoBehaviour
	{
		private UILabel name;
		private UILabel lvl;
		private UILabel author;
		private UILabel heroType;
		private UILabel heroPower;
		private UILabel lastIn;
		
		private GameObject btn_choose;

		private UISprite heroIcon;
		private UISprite heroLine;

		
		/// <summary>
		/// Set by InitMemberLine; OnChooseBtnClick reads its HeroUUID, so a row must be initialized
		/// before its button is clicked.
		/// </summary>
		public GuildMemberInfo thisData;

		public bool isChosen;
		
		void Awake()
		{
			LoadContent ();
			
			UIEventListener.Get (btn_choose).onClick = OnChooseBtnClick;
		}
		
		private void LoadContent() {
			name = MMUIHelper.FindDeepChild(gameObject,"label_name").gameObject.GetComponent<UILabel>();
			lvl = MMUIHelper.FindDeepChild(gameObject,"label_level").gameObject.GetComponent<UILabel>();
			author = MMUIHelper.FindDeepChild(gameObject,"label_author").gameObject.GetComponent<UILabel>();
			heroType = MMUIHelper.FindDeepChild(gameObject,"label_heroType").gameObject.GetComponent<UILabel>();
			heroPower = MMUIHelper.FindDeepChild(gameObject,"label_power").gameObject.GetComponent<UILabel>();
			lastIn = MMUIHelper.FindDeepChild(gameObject,"label_lastIn").gameObject.GetComponent<UILabel>();
			
			btn_choose = MMUIHelper.FindDeepChild(gameObject,"btn_defenseIn").gameObject;

			heroIcon = MMUIHelper.FindDeepChild(gameObject,"headIcon").gameObject.GetComponent<UISprite>();
			heroLine = MMUIHelper.FindDeepChild(gameObject,"headLine").gameObject.GetComponent<UISprite>();
			
		}

		public void InitMemberLine(GuildMemberInfo data){

			name.text = data.UserHeroName;
			// The level is shown as "Lv" followed by the number, for example "Lv12".
			lvl.text = "Lv" + data.CurLevel.ToString();
			
			// Only the leader, vice leader and member ranks set a text; any other rank leaves the
			// label's previous text.
			switch (data.MemberAuthor)
			{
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
			heroType.text = LocalizationHelper.FormatString("LOCAL_TEXT_CS_88",HeroUIUtil.GetHeroTypeDes(data.HeroType, data.TotalLevel));
			// The power value is passed already prefixed with ": ", so the localized format
			// receives, for example, ": 5300".
			heroPower.text =LocalizationHelper.FormatString("LOCAL_TEXT_CS_70",": " + data.FightPower);
			lastIn.text = LocalizationHelper.FormatString("LOCAL_TEXT_CS_131",TimeViewHelper.GetTimeString(data.OffLineTime));

			// Each of the four hero types maps to a fixed head sprite; any other type leaves the
			// sprite unchanged.
			switch (data.HeroType) {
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

			heroLine.spriteName = HeroUIUtil.GetHeadFrameSpriteName(data.UpgradeLevel);

			thisData = data;
		}
			
		private void OnChooseBtnClick(GameObject btn) {
			Singleton<MessageManager>.Instance.CastEvent("GuildWarUI","ChooseOneGuardIn", MMUIHelper.Hash(new object[] { "guard", thisData.HeroUUID }));
			Singleton<MMUIManager>.Instance.CloseWindow("GuildBattleChooseDefensePopup");
		}

	}
}
