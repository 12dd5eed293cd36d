/*
 * Popup showing one building's details during the guild battle, opened with a BuildingDetailInfo
 * under the key "buildInfo". It listens on the "GuildWarUI" channel while its object is active.
 * "BuildInfoRefresh" redraws the building from GuildBattleManager.AllBuildsInfo,
 * "ChooseOneGuardIn" (cast by DefenseMemberColumnUI) asks the manager to add that guard to this
 * building, and "GetMemberList" opens the defense choose popup. InitUI draws different titles,
 * counts and bottom text for the Preparing state and for the other states.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using IxdeZo.Data;
using FensaVel.UI;
using UnityEngine;

namespace IxdeZo.UI
{
	/// <summary>
	/// Guild battle build detail popup UI.
	/// 跨服攻城战时的建筑详情界面
	/// </summary>
	public class GuildBattleBuildDetailPopupUI : MMUIBaseWindow
	{
		private UILabel titleLabel;
		private GameObject closeBtn;

		private UISprite buildIcon;

		private	UILabel insLabel1;
		private UILabel insLabel2;
		private UILabel insLabel3;
		private UILabel guardCountLabel;
		private UILabel bonusLabel;

		private UILabel nameLabel;
		private GameObject bottomIns;

		private GameObject guardPart1;
		private GameObject guardPart2;
		private GameObject guardPart3;

		/// <summary>
		/// The three guard slots in the order guard1, guard2, guard3, so index i in InitUI matches
		/// the i-th guard in the building's list.
		/// </summary>
		private List<GameObject> guards = new List<GameObject>();

		/// <summary>
		/// The building shown; its BuildingID is the key used to find fresh data and to target
		/// AddGuardToBuild.
		/// </summary>
		public BuildingDetailInfo thisInfo;
		
		public override void OnInitialize ()
		{
			base.OnInitialize ();
			Register ("GuildWarUI");
			UIEventListener.Get (closeBtn).onClick = OnButtonClick;
		}
		
		public override void OnWindowOpen (Hashtable hash, MMUIWindowInfo windowInfoData)
		{
			base.OnWindowOpen (hash, windowInfoData);
			thisInfo = hash ["buildInfo"] as BuildingDetailInfo;
			InitUI (thisInfo);
		}

		public override void  LoadContent ()
		{
			titleLabel = MMUIHelper.FindDeepChild (gameObject, "title").gameObject.GetComponent<UILabel> ();
			closeBtn = MMUIHelper.FindDeepChild (gameObject, "closeBtn").gameObject;
			
			buildIcon = MMUIHelper.FindDeepChild (gameObject, "buildIcon").gameObject.GetComponent<UISprite> ();
			
			insLabel1 = MMUIHelper.FindDeepChild (gameObject, "ins1").gameObject.GetComponent<UILabel> ();
			insLabel2 = MMUIHelper.FindDeepChild (gameObject, "ins2").gameObject.GetComponent<UILabel> ();
			insLabel3 = MMUIHelper.FindDeepChild (gameObject, "ins3").gameObject.GetComponent<UILabel> ();
			guardCountLabel = MMUIHelper.FindDeepChild (gameObject, "guardCountLabel").gameObject.GetComponent<UILabel> ();
			bonusLabel = MMUIHelper.FindDeepChild (gameObject, "bonusLabel").gameObject.GetComponent<UILabel> ();

			bottomIns = MMUIHelper.FindDeepChild (gameObject, "bottomIns").gameObject;

			nameLabel = MMUIHelper.FindDeepChild (gameObject, "bNameLabel").gameObject.GetComponent<UILabel> ();

			guardPart1 = MMUIHelper.FindDeepChild (gameObject, "guard1").gameObject;
			guardPart2 = MMUIHelper.FindDeepChild (gameObject, "guard2").gameObject;
			guardPart3 = MMUIHelper.FindDeepChild (gameObject, "guard3").gameObject;
			
			guards.Add (guardPart1);
			guards.Add (guardPart2);
			guards.Add (guardPart3);
		} 
		
		public void Register(string type) {
			Singleton<MessageManager>.Instance.AddListener(EventHandler, type);
		}
		
		public void Obsolete() {
		}
		
		public void EventHandler(string key, Hashtable hash) {
			if (this.gameObject.activeSelf) {
				// RefreshUI redraws from the manager's matching entry, and then that entry
				// replaces thisInfo; if no entry has the same BuildingID, nothing is redrawn or
				// replaced.
				if (key == "BuildInfoRefresh") {
					RefreshUI ();

					foreach (BuildingDetailInfo info in Singleton<GuildBattleManager>.Instance.AllBuildsInfo) {
						if (info.BuildingID == thisInfo.BuildingID) {
							thisInfo = info;
						}
					}
				}

				if (key == "ChooseOneGuardIn") {
					string guard = hash ["guard"].ToString ();
					Singleton<GuildBattleManager>.Instance.AddGuardToBuild (thisInfo.BuildingID, guard);
				}

				if (key == "GetMemberList") {
					Singleton<MMUIManager>.Instance.OpenWindow ("GuildBattleChooseDefensePopup");
				}
			}
		}
		
		public void OnButtonClick(GameObject btn) {
			
			if (btn == closeBtn) {
				Singleton<MMUIManager>.Instance.CloseWindow ("GuildBattleBuildDetailPopup");
			} 
			
		}


		public void RefreshUI(){
			foreach (BuildingDetailInfo info in Singleton<GuildBattleManager>.Instance.AllBuildsInfo) {
				if(info.BuildingID == thisInfo.BuildingID){
					InitUI(info);
				}
			}
		}

		public void InitUI(BuildingDetailInfo info){
			nameLabel.text = info.BuildingType.ToString ();

			//建筑自己的图片
			bool isDestroyed = true;
			foreach (GuardPlayerInfo ginfo in info.GuardInfoList) {
				if (!ginfo.IsDefeated) {
					isDestroyed = false;
				}
			}
			if (isDestroyed && Singleton<GuildBattleManager>.Instance.CurrentBattleState != BattleStateEnum.Preparing) {
				buildIcon.spriteName = GuildBattleUIUtil.GetDestroyedSpriteName (info);
			} else {
				buildIcon.spriteName = GuildBattleUIUtil.GetCommonSpriteName (info);
			}
			
			// Example: three guards with one defeated gives curCount 2, which shows "2/3" while
			// preparing and "1/3" (the defeated count) in other states.
			int curCount = info.GuardInfoList.FindAll (t => !t.IsDefeated).Count;

			guardCountLabel.text = curCount.ToString () + "/" + 3;

			//底部，只有在布防阶段是开启的
			if (Singleton<GuildBattleManager>.Instance.CurrentBattleState == BattleStateEnum.Preparing) {
				titleLabel.text = LocalizationHelper.FormatString ("LOCAL_TEXT_CS_59");
				insLabel1.text = LocalizationHelper.FormatString ("LOCAL_TEXT_CS_183");
				
				guardCountLabel.text = curCount.ToString () + "/" + 3;

				bottomIns.SetActive (true);
			} else {

				// Buildings with an ID above 5 get one title text, and IDs of 5 or less get
				// another.
				if(info.BuildingID > 5){
					titleLabel.text = LocalizationHelper.FormatString ("LOCAL_TEXT_CS_184");
				}else{
					titleLabel.text = LocalizationHelper.FormatString ("LOCAL_TEXT_CS_185");
				}

				insLabel1.text = LocalizationHelper.FormatString ("LOCAL_TEXT_CS_186");
				
				guardCountLabel.text = (3 - curCount).ToString () + "/" + 3;

				bottomIns.SetActive (false);
			}
			//加成文字
			bonusLabel.text = LocalizationHelper.FormatString ("LOCAL_TEXT_CS_187", GuildBattleUIUtil.GetBonusString (info));
			
			// Each building type has a fixed number that is passed into the second line of text; a
			// type not listed here passes 0.
			int defeatedNum = 0;
			switch (info.BuildingType) {
			case BuildingTypeEnum.兵营:
				defeatedNum = 150;
				break;
			case BuildingTypeEnum.哨塔:
				defeatedNum = 100;
				break;
			case BuildingTypeEnum.铁匠铺:
				defeatedNum = 150;
				break;
			case BuildingTypeEnum.营地:
				defeatedNum = 100;
				break;
			case BuildingTypeEnum.城堡:
				defeatedNum = 200;
				break;
			}
			
			insLabel2.text = LocalizationHelper.FormatString ("LOCAL_TEXT_CS_188", info.BuildingType.ToString (), defeatedNum.ToString ());
			insLabel3.text = GuildBattleUIUtil.GetBuildInsString (info);
			
			//处理有几个守卫
			for (int i=0; i<3; i++) {
				// Slots with a matching guard show its status, and the rest show as empty; with
				// two guards, for example, slots 0 and 1 are filled and slot 2 is empty. Guards
				// past the third are not shown.
				if(info.GuardInfoList.Count >= i+1){
					guards[i].GetComponent<GuildBattleGuardStatusUI>().Init(info, info.GuardInfoList[i]);
				}else{
					guards[i].GetComponent<GuildBattleGuardStatusUI>().InitEmpty(info);
				}
			}
		}

	}
}
