/*
 * Provides the chat room's red-pack windows and the row widgets they use. RedPackCheckPopup lists
 * ChatRoomDataManager's red-pack result lines in a LoopScrollView. Each line goes to a
 * RedPackColumnUI row, which sizes a chat bubble and, for red-pack lines, adds a RedPackMsgUI card
 * whose click asks the manager to open that pack. RedPackOpenPopupUI shows the manager's
 * waitingPack: it plays a Spine opening animation, shows the diamonds received or why there are
 * none, claims them if not yet taken, and lists the pack's log entries.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using IxdeZo.Data;
using FensaVel.UI;
using UnityEngine;

namespace IxdeZo.UI
{
	public class RedPackCheckPopup : MMUIBaseWindow {
		GameObject closeBtn;

		UILabel titleLabel;
		LoopScrollView packScroll;

		public override void OnInitialize()
		{
			base.OnInitialize();
			UIEventListener.Get(closeBtn).onClick = OnCloseBtnClick;
		}

		public override void OnWindowOpen (Hashtable hash, MMUIWindowInfo windowInfoData)
		{
			base.OnWindowOpen (hash, windowInfoData);
			RefreshUI ();
		}

		public override void LoadContent()
		{
			titleLabel = MMUIHelper.FindDeepChild(gameObject, "titleLabel").gameObject.GetComponent<UILabel>();
			closeBtn = MMUIHelper.FindDeepChild(gameObject, "closebtn").gameObject;
			packScroll = MMUIHelper.FindDeepChild(gameObject, "redpackScroll").gameObject.GetComponent<LoopScrollView> ();
		}

		void OnCloseBtnClick(GameObject btn){
			MMUIManager.Instance.CloseWindow ("RedPackCheckPopup");
		}

		public void RefreshUI(){
			// The title uses the current room's name, so CurrentRoomData must be set when the
			// window opens.
			titleLabel.text = LocalizationHelper.FormatString ("LOCAL_TEXT_CS_89", ChatRoomDataManager.Instance.CurrentRoomData.RoomName);
			RefreshResultScroll ();
		}

		void RefreshResultScroll(){
			List<LoopItemData> memberList = new List<LoopItemData> ();
			List<ChatLineData> chatList = ChatRoomDataManager.Instance.RedPackResultList;
			// Each result line is wrapped in a scroll item; an empty result list gives an empty
			// scroll.
			for (int i = 0; i < chatList.Count; i++) {
				var peopleData = new ChatLineScrollData (chatList[i]);
				memberList.Add (peopleData);
			}
			packScroll.gameObject.GetComponent<LoopScrollView> ().CommonInitOrReset (memberList, OnInitMemberData);
		}

		void OnInitMemberData(LoopItemObject member, LoopItemData itemData){
			var data = itemData as ChatLineScrollData;
			var ui = member.widget.GetComponent<RedPackColumnUI> ();
			ui.InitializeChatColumn (data.thisLine);
		}
	}

	/// <summary>
	/// Lays out one chat row: the sender name coloured by hero type, an optional VIP medal beside
	/// the name, and a bubble sized to the content, with a red-pack card inside for red-pack lines.
	/// Rows can be filled again, so InitializeChatColumn clears whatever an earlier line left.
	/// </summary>
	public class RedPackColumnUI : MonoBehaviour {
		GameObject senderName;
		GameObject senderMedal;
		GameObject contentK;
		public GameObject contentLabel;
		GameObject vipLabel;
		public GameObject redPackMsg;

		IxdeZo.Data.ChatLineData thisChatData;

		int SenderNameAnchorX = -320;
		int MaxContentKAnchorX = 300;

		void Awake(){
			LoadContent ();
		}

		public void LoadContent(){
			senderName = MMUIHelper.FindDeepChild (gameObject, "SenderName").gameObject;
			senderMedal = MMUIHelper.FindDeepChild (gameObject, "Medal").gameObject;
			contentK = MMUIHelper.FindDeepChild (gameObject, "ContentK").gameObject;
			contentLabel = MMUIHelper.FindDeepChild (gameObject, "ContentLabel").gameObject;
			vipLabel = MMUIHelper.FindDeepChild (gameObject, "VipLabel").gameObject;
			UIEventListener.Get (senderName).onClick = OnSenderNameClick;
		}

		/// <summary>
		/// Sprites go one above the root depth and labels two above, so the VIP and content text
		/// draw over the medal and the bubble.
		/// </summary>
		public void UpdateDepth(int rootDepth){
			senderName.GetComponent<UISprite> ().depth = rootDepth + 1;
			senderMedal.GetComponent<UISprite> ().depth = rootDepth + 1;
			contentK.GetComponent<UISprite>().depth = rootDepth + 1;
			contentLabel.GetComponent<UILabel>().depth = rootDepth + 2;
			vipLabel.GetComponent<UILabel>().depth = rootDepth + 2;
		}

		void OnSenderNameClick(GameObject button){
			FriendInfo info = new FriendInfo ();
			info.UUID = thisChatData.SenderUUID;
			FriendsManager.Instance.ShowSimpleInfo (info, 2);
		}

		public void InitializeChatColumn(IxdeZo.Data.ChatLineData chatData){
			thisChatData = chatData;
			// Newlines are replaced with spaces on the passed object itself, so the shared chat
			// data changes, not just this row's text.
			chatData.Content = chatData.Content.Replace ("\n", " ");

			// Children of the content label, and the red-pack card, are destroyed first so nothing
			// built for an earlier line stays.
			MMUIHelper.DestroyAllChildren (contentLabel.transform);
			foreach (RedPackMsgUI card in contentK.GetComponentsInChildren<RedPackMsgUI> ()) Destroy (card.gameObject);
			senderName.GetComponent<UILabel> ().text = chatData.SenderName;

			switch (chatData.SenderHeroType) {
			case HeroType.Archer:
				senderName.GetComponent<UILabel> ().color = new Color (184f / 255f, 1f, 156f / 255f);
				break;
			case HeroType.Knight:
				senderName.GetComponent<UILabel> ().color = new Color (1f, 234f / 255f, 94f / 255f);
				break;
			case HeroType.Mage:
				senderName.GetComponent<UILabel> ().color = new Color (94f / 255f, 234f / 255f, 1f);
				break;
			case HeroType.Warrior:
				senderName.GetComponent<UILabel> ().color = new Color (1f, 113f / 255f, 113f / 255f);
				break;
			}
					
			// A SendUserLevel of 0 hides the medal. Any other value shows it with "VIP" and the
			// level; for example, 3 gives "VIP3".
			senderMedal.SetActive (true);
			if (chatData.SendUserLevel == 0) {
				senderMedal.SetActive (false);
			} else {
				senderMedal.SetActive (true);
				vipLabel.GetComponent<UILabel> ().text = "VIP" + chatData.SendUserLevel.ToString ();
			}

			// Half the name's printed width plus 5 is added to the anchor: a name 120 wide puts
			// the medal at -320 + 60 + 5 = -255.
			int MedalAnchorX = SenderNameAnchorX + (int)(senderName.GetComponent<UILabel>().TextLength.x / 2)+5;
			senderMedal.transform.localPosition = new Vector3 (MedalAnchorX, senderMedal.transform.localPosition.y, senderMedal.transform.localPosition.z);

			int totalwidth = 410;
			int expectwidth = totalwidth;
			// The label is measured at a fixed width of 410. Its text is cleared again after
			// ShowEmotionLabel, and only TotalWidth and TotalHeight are used below for sizing.
			contentLabel.GetComponent<UIEmotionLabel> ().width = expectwidth;
			contentLabel.GetComponent<UIEmotionLabel> ().text = chatData.Content;
			contentLabel.GetComponent<UIEmotionLabel> ().ShowEmotionLabel ();
			contentLabel.GetComponent<UIEmotionLabel> ().text = string.Empty;

			// The bubble is 30 wider and 20 taller than the content, and the row is 4 taller than
			// the bubble. Content 200 by 40 gives a 230 by 60 bubble and a row 64 high.
			contentK.GetComponent<UISprite> ().width = contentLabel.GetComponent<UIEmotionLabel> ().TotalWidth + 30;
			contentK.GetComponent<UISprite> ().height = contentLabel.GetComponent<UIEmotionLabel> ().TotalHeight + 20;
			transform.gameObject.GetComponent<UISprite> ().height = contentK.GetComponent<UISprite> ().height + 4;

			if (chatData.chatLineType == IxdeZo.Data.ChatLineTypeEnum.redpack) {
				// The card is cloned from the redPackMsg prefab set on this component and parented
				// to the bubble at scale 1. Any old card was destroyed at the top of this method.
				GameObject redPackObj = (GameObject)Instantiate (redPackMsg);
				redPackObj.transform.parent = contentK.transform;
				redPackObj.transform.localScale = new Vector3 (1, 1, 1);
				redPackObj.GetComponent<RedPackMsgUI> ().Init (chatData);

				// With no text, the card sits at a fixed top offset and the bubble grows by 9.
				// With text, the card goes below the text's height and the bubble grows by 34.
				// Either way the row ends 50 taller than the bubble: a 60 bubble with text becomes
				// 94 and the row 144.
				if (chatData.Content == string.Empty) {
					redPackObj.transform.localPosition = new Vector3 (0, -24.2f, 0);
					contentK.GetComponent<UISprite> ().height = contentK.GetComponent<UISprite> ().height + 9;
					transform.gameObject.GetComponent<UISprite> ().height = contentK.GetComponent<UISprite> ().height + 50;
				} else {
					redPackObj.transform.localPosition = new Vector3 (0, -24.2f - contentLabel.GetComponent<UIEmotionLabel> ().TotalHeight, 0);
					contentK.GetComponent<UISprite> ().height = contentK.GetComponent<UISprite> ().height + 34;
					transform.gameObject.GetComponent<UISprite> ().height = contentK.GetComponent<UISprite> ().height + 50;
				}

				// Red-pack bubbles are widened to at least 450, so a 230-wide bubble becomes 450
				// while one 500 wide stays.
				if (contentK.GetComponent<UISprite> ().width < 450) {
					contentK.GetComponent<UISprite> ().width = 450;
				}
			}

			contentLabel.GetComponent<UIEmotionLabel> ().CheckEmotionCut ();

			// The user's own lines are tinted blue. Ownership is decided by comparing the sender
			// name with the current hero's name, not the UUID.
			if (thisChatData.SenderName == User.Me.CurHero.UserHeroName) {
				contentK.GetComponent<UISprite> ().color = new Color (179f / 255f, 211f / 255f, 1f, 1f);
			} else {
				contentK.GetComponent<UISprite> ().color = new Color (1f, 1f, 1f, 1f);	
			}
		}
	}

	/// <summary>
	/// Card shown inside a red-pack chat row. Clicking it asks ChatRoomDataManager to open the pack
	/// by the ID of the line given to Init.
	/// </summary>
	public class RedPackMsgUI : MonoBehaviour {
		UILabel content;

		public IxdeZo.Data.ChatLineData thisdata;

		void Awake(){
			LoadContent ();
			UIEventListener.Get (this.gameObject).onClick = TryOpenPack;
		}

		public void LoadContent(){
			content = MMUIHelper.FindDeepChild (gameObject, "infolabel").gameObject.GetComponent<UILabel> ();
		}

		public void TryOpenPack(GameObject btn){
			ChatRoomDataManager.Instance.OpenRedPack (thisdata.RedPackID);
		}

		public void Init(IxdeZo.Data.ChatLineData data){
			thisdata = data;
			int totalNum = data.RedPackTotal;
			string packType = string.Empty;
			// An unlisted pack type leaves packType empty, so only the total appears in the text.
			switch (data.RedPackType) {
			case RedPackTypeEnum.large:
				packType = LocalizationHelper.FormatString ("LOCAL_TEXT_CS_511");
				break;
			case RedPackTypeEnum.middle:
				packType = LocalizationHelper.FormatString ("LOCAL_TEXT_CS_512");
				break;
			case RedPackTypeEnum.small:
				packType = LocalizationHelper.FormatString ("LOCAL_TEXT_CS_513");
				break;
			}
			content.text = LocalizationHelper.FormatString ("LOCAL_TEXT_CS_90", totalNum.ToString (), packType);
		}
	}

	public class RedPackLogData:LoopItemData {
		public IxdeZo.Data.LuckyPackLog packData;

		public RedPackLogData (LuckyPackLog data){
			packData = data;
		}
	}

	public class RedPackOpenPopupUI : MMUIBaseWindow {
		GameObject closeBtn;

		UISprite heroHeadIcon;
		UILabel nameLabel;
		UILabel contentLabel;

		GameObject myDiamond;
		UILabel myDiamondLabel;
		GameObject packEndTag;
		GameObject tooManyTag;
		UILabel statusLabel;
		LoopScrollView logScrollView;

		SkeletonAnimation openAnimation;
		GameObject bg;

		public override void OnInitialize()
		{
			base.OnInitialize();
			UIEventListener.Get(closeBtn).onClick = OnButtonClick;

		}

		public override void OnWindowOpen (Hashtable hash, MMUIWindowInfo windowInfoData)
		{
			base.OnWindowOpen (hash, windowInfoData);
			RefreshUI ();
			// The background stays hidden while the "open" animation plays once without looping.
			// The Complete handler below hides the animation and shows the background again.
			bg.SetActive(false);
			openAnimation.gameObject.SetActive (true);
			openAnimation.Reset ();
			openAnimation.state.SetAnimation(0, "open", false);
			// The placeholder gives cb a value first. C# does not let a lambda use a local that is
			// not yet definitely assigned, and the real handler below must name itself to
			// unsubscribe.
			Spine.AnimationState.CompleteDelegate cb = (state, trackIndex, loopCount) => {
				;
			};
			// handle end reset
			cb = (state, trackIndex, loopCount) => {
				openAnimation.gameObject.SetActive (false);
				bg.SetActive(true);
				// Each open adds one handler, and it removes itself after the first completion, so
				// handlers do not pile up across opens.
				openAnimation.state.Complete -= cb;
			};
			openAnimation.state.Complete += cb;
		}

		public override void LoadContent()
		{
			closeBtn = MMUIHelper.FindDeepChild(gameObject, "closebtn").gameObject;
			heroHeadIcon = MMUIHelper.FindDeepChild(gameObject, "heroheadIcon").gameObject.GetComponent<UISprite>();
			nameLabel = MMUIHelper.FindDeepChild(gameObject, "namelabel").gameObject.GetComponent<UILabel>();
			contentLabel = MMUIHelper.FindDeepChild(gameObject, "contentLabel").gameObject.GetComponent<UILabel>();

			myDiamond = MMUIHelper.FindDeepChild(gameObject, "getTag").gameObject;
			myDiamondLabel = MMUIHelper.FindDeepChild(gameObject, "getLabel").gameObject.GetComponent<UILabel>();
			packEndTag = MMUIHelper.FindDeepChild(gameObject, "overLabel").gameObject;
			tooManyTag = MMUIHelper.FindDeepChild(gameObject, "timeZeroLabel").gameObject;
			statusLabel = MMUIHelper.FindDeepChild(gameObject, "statusLabel").gameObject.GetComponent<UILabel>();
			logScrollView = MMUIHelper.FindDeepChild(gameObject, "recordScroll").gameObject.GetComponent<LoopScrollView>();

			openAnimation = MMUIHelper.FindDeepChild(gameObject, "redpocketSpine").gameObject.GetComponent<SkeletonAnimation>();

			bg = MMUIHelper.FindDeepChild (gameObject, "bg").gameObject;
		}

		public void OnButtonClick(GameObject btn){
			// Buttons are told apart by GameObject name; "closebtn" matches the child found in
			// LoadContent.
			switch (btn.name) {
			case "closebtn":
				MMUIManager.Instance.CloseWindow ("RedPackOpenPopup");
				break;
			}
		}

		public void RefreshUI(){
			LuckyPackState currentPack = ChatRoomDataManager.Instance.waitingPack;
			switch (currentPack.SenderHeroType) {
			case HeroType.Archer:
				heroHeadIcon.spriteName = "ding_2_3";
				break;
			case HeroType.Warrior:
				heroHeadIcon.spriteName = "ding_2_2";
				break;
			case HeroType.Mage:
				heroHeadIcon.spriteName = "ding_2_4";
				break;
			case HeroType.Knight:
				heroHeadIcon.spriteName = "ding_2_1";
				break;
			}

			string packType = string.Empty;
			switch (currentPack.RedPackType) {
			case RedPackTypeEnum.small:
				packType = LocalizationHelper.FormatString ("LOCAL_TEXT_CS_513");
				break;
			case RedPackTypeEnum.middle:
				packType = LocalizationHelper.FormatString ("LOCAL_TEXT_CS_512");
				break;
			case RedPackTypeEnum.large:
				packType = LocalizationHelper.FormatString ("LOCAL_TEXT_CS_511");
				break;
			}
			nameLabel.text = LocalizationHelper.FormatString("LOCAL_TEXT_CS_91", currentPack.SenderName, packType);
			contentLabel.text = currentPack.Content;

			// A MyDiamondCount of 0 shows the pack-ended tag, and -1 shows the too-many tag. Any
			// other value is shown as the amount received and is claimed from the manager only
			// while isDiamondGet is false.
			if (currentPack.MyDiamondCount == 0) {
				myDiamond.SetActive (false);
				packEndTag.SetActive (true);
				tooManyTag.SetActive (false);
			} else if (currentPack.MyDiamondCount == -1) {
				myDiamond.SetActive (false);
				packEndTag.SetActive (false);
				tooManyTag.SetActive (true);
			} else {
				myDiamond.SetActive (true);
				myDiamondLabel.text = currentPack.MyDiamondCount.ToString ();
				packEndTag.SetActive (false);
				tooManyTag.SetActive (false);
				if (!currentPack.isDiamondGet) {
					ChatRoomDataManager.Instance.GetRedPackDiamond (currentPack.RedPackID,currentPack.MyDiamondCount);	
				}
			}

			// The order follows the format string: current attenders, total attenders, diamonds
			// handed out, then the pack total.
			string[] formatstring = { currentPack.curAttenderCount.ToString (), 
				currentPack.AttenderTotal.ToString (),
				currentPack.curDiamondOut.ToString (), 
				currentPack.RedPackTotal.ToString ()
			};
			statusLabel.text = LocalizationHelper.FormatString("LOCAL_TEXT_CS_514", formatstring);

			RefreshLogScroll ();
		}

		void RefreshLogScroll(){
			List<LoopItemData> memberList = new List<LoopItemData> ();
			// The log list is rebuilt from waitingPack.LogList on each refresh, one item per
			// entry.
			List<LuckyPackLog> chatList = ChatRoomDataManager.Instance.waitingPack.LogList;
			for (int i = 0; i < chatList.Count; i++) {
				var pairData = new RedPackLogData (chatList[i]);
				memberList.Add (pairData);
			}
			logScrollView.gameObject.GetComponent<LoopScrollView> ().CommonInitOrReset (memberList, OnInitMemberData);
		}

		void OnInitMemberData(LoopItemObject member, LoopItemData itemData){
			var data = itemData as RedPackLogData;
			string nametext = data.packData.Name;
			string diamondtext = data.packData.DiamondNum.ToString ();
			GameObject obj = member.widget.gameObject;
			MMUIHelper.FindDeepChild (obj, "name").gameObject.GetComponent<UILabel> ().text = nametext;
			MMUIHelper.FindDeepChild (obj, "diamondNumLabel").gameObject.GetComponent<UILabel> ().text = diamondtext;
		}

	}

}
