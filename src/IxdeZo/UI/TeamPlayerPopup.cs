/*
 * Runs the teammate selection popup: the player's own card, the current teammate or an empty
 * placeholder, and a scrolling list of candidate players. OnInitialize subscribes EventHandler to
 * the Data message channel, and OnDestroy removes it. While the popup is active, a selectTeamMate
 * message redraws the two cards. Opening the window draws both the cards and the candidate list,
 * whose rows are bound through OnInitFriendslData.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using FensaVel.UI;
using IxdeZo.Data;

namespace IxdeZo.UI {

	public class TeamPlayerPopup : MMUIBaseWindow {
		LoopScrollView friendPanel;
		GameObject btn_close;


		GameObject myItem;			// 自己
		GameObject myTeamMateItem;	// 队友
		GameObject emptyTeammate;

		public void Register(string type) {
			MessageManager.Instance.AddListener(EventHandler, type);
		}
		
		public void Obsolete() {
			
		}
		
		public void EventHandler(string key, System.Collections.Hashtable hash) {
			if (gameObject.activeSelf) {
				if (key == "selectTeamMate") {
					RefreshUI();
				}
			}
		}

		public override void LoadContent() {
			friendPanel = MMUIHelper.FindDeepChild<LoopScrollView>(gameObject, "friendPanel");
			btn_close = MMUIHelper.FindDeepChild(gameObject, "btn_close").gameObject;
			myItem = MMUIHelper.FindDeepChild(gameObject, "myItem").gameObject;
			myTeamMateItem = MMUIHelper.FindDeepChild(gameObject, "myTeamMateItem").gameObject;
			emptyTeammate = MMUIHelper.FindDeepChild(gameObject, "emptyTeammate").gameObject;
		}
		
		public override void OnInitialize() {
			base.OnInitialize();
			Register("Data");
			UIEventListener.Get(btn_close).onClick = ClosePage;

		}
		
		private void ClosePage(GameObject btn) {
			MMUIManager.Instance.CloseWindow("TeamPlayerPopup");
		}
		
		public override void OnDestroy() {
			MessageManager.Instance.RemoveListener(EventHandler, "Data");
			base.OnDestroy();
		}
		
		public override void OnWindowOpen(Hashtable hash, MMUIWindowInfo windowInfoData) {
			base.OnWindowOpen(hash, windowInfoData);
			RefreshUI();
			RefreshFriends();
		}

		public void RefreshUI() {
			// The player's own entry is built fresh from the current hero and the managers on each
			// refresh.
			FriendInfo myInfo = new FriendInfo(User.Me.CurHero.HeroUUID ,User.Me.CurHero.UserHeroName, User.Me.CurHero.HeroType, (int)User.Me.CurHero.TotalPower, (int)User.Me.CurHero.CurLevel, System.DateTime.Now, (int)MonthCardManager.Instance.CurrentUserType - 1, (int)PrivilegeManager.Instance.UserPrivilege, (int)UpgradeManager.Instance.currentLevel);
			myItem.GetComponent<MyTeamItemUI>().SetThisFriendInfo(myInfo);
			// A null teammate, or one with zero power, counts as no teammate.
			if (SecretStageManager.Instance.MyTeammate == null || SecretStageManager.Instance.MyTeammate.Power == 0) {
				myTeamMateItem.SetActive(false);
				emptyTeammate.gameObject.SetActive(true);
			}
			else {
				emptyTeammate.SetActive(false);
				myTeamMateItem.SetActive(true);
				myTeamMateItem.GetComponent<MyTeamItemUI>().SetThisFriendInfo(SecretStageManager.Instance.MyTeammate);
			}
		}

		public void RefreshFriends() {
			List<LoopItemData> ItemDataList = new List<LoopItemData>();

			List<FriendInfo> FriendList = new List<FriendInfo>();
			// Candidates are capped at ten levels above the hero: at level 40, players up to level
			// 50 qualify. FindAll returns a new list, so adding to it leaves FriendsManager's list
			// unchanged.
			List<FriendInfo> header = FriendsManager.Instance.FriendsList.FindAll(t => t.CurLevel <= (int)User.Me.CurHero.CurLevel + 10);
			// With no eligible friends, every eligible recommended player is listed. Otherwise, at
			// most the first three eligible recommended players are added after the friends.
			if (header == null || header.Count == 0) {
				FriendList = FriendsManager.Instance.RecommendFriendList.FindAll(t => t.CurLevel <= (int)User.Me.CurHero.CurLevel + 10);
			}
			else {
				FriendList = header;
				List<FriendInfo> recommendList = FriendsManager.Instance.RecommendFriendList.FindAll(t => t.CurLevel <= (int)User.Me.CurHero.CurLevel + 10);
				for (int i = 0; i < (recommendList.Count >= 3 ? 3 : recommendList.Count); i++) {
					FriendList.Add(recommendList[i]);
				}
			}
			// Sorting after the merge mixes recommended players among friends by likability and
			// power.
			FriendList.Sort(new TeamPlayerItemInfo.FriendComparer());

			for (int i = 0; i < FriendList.Count; i++) {
				TeamPlayerItemInfo.TeamPlayerItemData fd = new TeamPlayerItemInfo.TeamPlayerItemData(FriendList[i]);
				ItemDataList.Add(fd);
			}

			friendPanel.CommonInitOrReset(ItemDataList, OnInitFriendslData);
		}

		private void OnInitFriendslData(LoopItemObject friend, LoopItemData itemData) {
			// Each scroll row's widget must carry TeamPlayerItemInfo to be bound.
			TeamPlayerItemInfo.TeamPlayerItemData fd = itemData as TeamPlayerItemInfo.TeamPlayerItemData;
			TeamPlayerItemInfo fingo = friend.widget.GetComponent<TeamPlayerItemInfo>();
			fingo.SetThisFriendInfo(fd.thisFriend);
		}
	}
}
