/*
 * Shows one guild member as a row in the enlist list, with choose and cancel buttons. The row's
 * selected state lives in the EnlistMemberScrollData it is given, and the shared selection is the
 * HeroUUID list EnlistChosenList on GuildBattleManager, capped at 15 entries. Choosing adds the
 * member to both, and cancelling removes it. Either action swaps the visible button and casts
 * "RefreshEnlistIns" on the "Data" channel so that other listeners can update.
 */
using System;
using UnityEngine;
using FensaVel.UI;
using IxdeZo.Data;

namespace IxdeZo.UI
{
	/// <summary>
	/// Enlist member column UI.
	/// </summary>
	public class EnlistMemberColumnUI : MonoBehaviour
	{
		private UILabel name;
		private UILabel lvl;
		private UILabel author;
		private UILabel heroType;
		private UILabel heroPower;
		private UILabel lastIn;
		
		private GameObject btn_choose;
		private GameObject btn_unchoose;

		private GameObject vipK;
		private UILabel vipLabel;

		private UISprite heroIcon;
		private UISprite heroLine;

		private GuildMemberInfo _thisData;
		/// <summary>
		/// Holds the row's isSelect flag; the buttons read and write it, so it must be set by
		/// InitMemberLine before any click.
		/// </summary>
		private EnlistMemberScrollData _sData;

		void Awake()
		{
			LoadContent ();
			
			UIEventListener.Get (btn_choose).onClick = OnChooseBtnClick;
			UIEventListener.Get (btn_unchoose).onClick = OnCancelBtnClick;
		}
		
		private void LoadContent() {
			name = MMUIHelper.FindDeepChild(gameObject,"label_name").gameObject.GetComponent<UILabel>();
			lvl = MMUIHelper.FindDeepChild(gameObject,"label_level").gameObject.GetComponent<UILabel>();
			author = MMUIHelper.FindDeepChild(gameObject,"label_author").gameObject.GetComponent<UILabel>();
			heroType = MMUIHelper.FindDeepChild(gameObject,"label_heroType").gameObject.GetComponent<UILabel>();
			heroPower = MMUIHelper.FindDeepChild(gameObject,"label_power").gameObject.GetComponent<UILabel>();
			lastIn = MMUIHelper.FindDeepChild(gameObject,"label_lastIn").gameObject.GetComponent<UILabel>();
			
			btn_choose = MMUIHelper.FindDeepChild(gameObject,"btn_choose").gameObject;
			btn_unchoose = MMUIHelper.FindDeepChild(gameObject,"btn_cancel").gameObject;

			heroIcon = MMUIHelper.FindDeepChild(gameObject,"headIcon").gameObject.GetComponent<UISprite>();
			heroLine = MMUIHelper.FindDeepChild(gameObject,"headLine").gameObject.GetComponent<UISprite>();

			vipK = MMUIHelper.FindDeepChild (gameObject, "vip").gameObject;
			vipLabel = MMUIHelper.FindDeepChild (gameObject, "viplabel").gameObject.GetComponent<UILabel> ();
		}
				
		//初始化单行
		public void InitMemberLine(EnlistMemberScrollData sdata){

			_sData = sdata;
			_thisData = sdata.memberInfo;
			
			name.text = _thisData.UserHeroName;
			lvl.text = "Lv" + _thisData.CurLevel.ToString();
			
			switch (_thisData.MemberAuthor)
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
			heroType.text = LocalizationHelper.FormatString("LOCAL_TEXT_CS_88",HeroUIUtil.GetHeroTypeDes(_thisData.HeroType, _thisData.TotalLevel));
			heroPower.text =LocalizationHelper.FormatString("LOCAL_TEXT_CS_70",": " + _thisData.FightPower);
			lastIn.text = LocalizationHelper.FormatString("LOCAL_TEXT_CS_131",TimeViewHelper.GetTimeString(_thisData.OffLineTime));


			// The VIP badge is hidden first, so a row without privilege never keeps a badge from
			// earlier data; a privilege of 3, for example, shows "VIP3".
			vipK.SetActive(false);
			
			if(_thisData.Privilege>0){
				vipK.SetActive(true);
				vipLabel.text = "VIP"+_thisData.Privilege.ToString();
			}

			switch (_thisData.HeroType) {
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
			
			heroLine.spriteName = HeroUIUtil.GetHeadFrameSpriteName(_thisData.UpgradeLevel);

			// Exactly one of the two buttons is shown: cancel while selected, choose otherwise.
			if(_sData.isSelect){
				btn_choose.SetActive(false);
				btn_unchoose.SetActive(true);
			}else{
				btn_choose.SetActive(true);
				btn_unchoose.SetActive(false);
			}
		}

		public void RefreshBtns(){
			if(_sData.isSelect){
				btn_choose.SetActive(false);
				btn_unchoose.SetActive(true);
			}else{
				btn_choose.SetActive(true);
				btn_unchoose.SetActive(false);
			}
		}

		private void OnChooseBtnClick(GameObject btn) {
			// Once 15 heroes are chosen, the click does nothing and gives no message.
			if(Singleton<GuildBattleManager>.Instance.EnlistChosenList.Count < 15){
				_sData.isSelect = true;
				Singleton<GuildBattleManager>.Instance.EnlistChosenList.Add(_thisData.HeroUUID);
				RefreshBtns();
				// The flag, the shared list and the buttons are all updated before the event is
				// cast, so listeners see the new selection.
				Singleton<MessageManager>.Instance.CastEvent("Data","RefreshEnlistIns");
			}
		}
		private void OnCancelBtnClick(GameObject btn) {
			// Only a member whose UUID is in the shared list can be cancelled; otherwise the click
			// changes nothing.
			if(Singleton<GuildBattleManager>.Instance.EnlistChosenList.Contains(_thisData.HeroUUID)){
				_sData.isSelect = false;
				Singleton<GuildBattleManager>.Instance.EnlistChosenList.Remove(_thisData.HeroUUID);
				RefreshBtns();
				Singleton<MessageManager>.Instance.CastEvent("Data","RefreshEnlistIns");
			}
		}
	}
}
