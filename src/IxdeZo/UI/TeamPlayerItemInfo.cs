/*
 * Shows one candidate player row in the teammate list: head icon and frame, name, class, power,
 * likability with its bonus bar, and VIP state. TeamPlayerItemData wraps a FriendInfo so the loop
 * scroll view can hand it back when a row is bound. SetThisFriendInfo then stores the friend,
 * redraws the row and wires its clicks, and FriendComparer sets the list order. Awake resolves all
 * widgets by name before anything else uses them.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using FensaVel.UI;
using IxdeZo.Data;

namespace IxdeZo.UI {

	public class TeamPlayerItemInfo : MonoBehaviour {
		#region UI 层次

		UISprite headIcon;

		UISprite headFrame;	//头像框
		protected GameObject HeroName;		//名称
		protected UILabel label_privilege;			//VIP
		protected GameObject privilege;		//VIP图标


		UILabel label_heroType;		//职业
		UILabel label_power;		//战力

		UILabel label_likability;	//亲密度
		UILabel label_pro;			//增益
		UISprite attr_add;			//增益属性

		GameObject btn_go;			//转往按钮
		GameObject btn_attrIntro;	//亲密度说明按钮
		#endregion

		#region 数据

		FriendInfo thisFriendInfo;

		#endregion

		void Awake() {
			LoadContent();

			// Bound after LoadContent because btn_attrIntro is only assigned there.
			UIEventListener.Get(btn_attrIntro).onClick = ShowAttriIntro;
		}

		void LoadContent() {
			headIcon = MMUIHelper.FindDeepChild<UISprite>(gameObject, "headIcon");
			headFrame = MMUIHelper.FindDeepChild<UISprite>(gameObject, "headFrame");
			HeroName = MMUIHelper.FindDeepChild(gameObject, "HeroName").gameObject;
			label_heroType = MMUIHelper.FindDeepChild<UILabel>(gameObject, "label_heroType");
			label_power = MMUIHelper.FindDeepChild<UILabel>(gameObject, "label_power");
			label_likability = MMUIHelper.FindDeepChild<UILabel>(gameObject, "label_likability");
			attr_add = MMUIHelper.FindDeepChild<UISprite>(gameObject, "attr_add");
			btn_go = MMUIHelper.FindDeepChild(gameObject, "btn_go").gameObject;
			btn_attrIntro = MMUIHelper.FindDeepChild(gameObject, "btn_attrIntro").gameObject;
			label_pro = MMUIHelper.FindDeepChild<UILabel>(gameObject, "label_pro");

			label_privilege = MMUIHelper.FindDeepChild<UILabel>(gameObject, "label_privilege");
			privilege = MMUIHelper.FindDeepChild(gameObject, "privilege").gameObject;
		}
		
		// Use this for initialization
		void Start () {
			
		}
		
		// Update is called once per frame
		void Update () {
			
		}

		public class TeamPlayerItemData : LoopItemData {
			public FriendInfo thisFriend;
			public TeamPlayerItemData(FriendInfo friend) {
				this.thisFriend = friend;
			}
		}

		public void SetThisFriendInfo(FriendInfo friend) {
			thisFriendInfo = friend;
			RefreshUI();

			if (GetComponent<UIButton>() != null) {
				// Only rows that carry a UIButton open the simple info view. The handlers read the
				// thisFriendInfo field at click time, so a row rebound to another friend acts on
				// the new friend.
				UIEventListener.Get(gameObject).onClick = delegate(GameObject go) {
					FriendsManager.Instance.ShowSimpleInfo(thisFriendInfo);
				};
			}
			// spr_rec is an optional child. When present, it marks a player who is not in the
			// player's friends list.
			var spr_rec = MMUIHelper.FindDeepChild(gameObject, "spr_rec");
			if (spr_rec != null) {
				spr_rec.gameObject.SetActive(!FriendsManager.Instance.FriendsList.Contains(thisFriendInfo));
			}

			UIEventListener.Get(btn_go).onClick = delegate(GameObject go) {
				SecretStageManager.Instance.SelectTeamMate(thisFriendInfo);
			};
		}

		public void RefreshUI() {
			headIcon.spriteName = HeroUIUtil.GetHeroHeadIconName(thisFriendInfo.HType);

			headFrame.spriteName = HeroUIUtil.GetHeadFrameSpriteName(thisFriendInfo.FrameId);

			HeroName.GetComponent<HeroNameUI>().RefreshName(thisFriendInfo.Name, thisFriendInfo.RebornLevel, thisFriendInfo.CardType, thisFriendInfo.CurLevel);
			// The class description uses the sum of UpgradeLevel and RebornLevel.
			label_heroType.text = MMUIHelper.BuildString(LocalizationHelper.FormatString("LOCAL_CS_TEXT_OLD_99"), 
				": ", HeroUIUtil.GetHeroTypeDes(thisFriendInfo.HType, thisFriendInfo.UpgradeLevel + thisFriendInfo.RebornLevel));
			label_power.text = MMUIHelper.BuildString(LocalizationHelper.FormatString("LOCAL_CS_TEXT_OLD_50"), ": ", thisFriendInfo.Power);
			label_likability.text = LocalizationHelper.FormatString("LOCAL_TEXT_CS_132", thisFriendInfo.Likability);

			// This proportion drives both the bar fill and the label; 0.125 shows as 12.5%.
			float likabilityPro = IxdeZo.Data.LikabilityHelper.LikabilityToPro(thisFriendInfo.Likability);
			attr_add.fillAmount = likabilityPro;
			label_pro.text = likabilityPro.ToString("0.0%");

			// The VIP text is always written, but its icon shows only for a privilege above 0.
			label_privilege.text = "VIP" + thisFriendInfo.Privilege;
			privilege.SetActive(thisFriendInfo.Privilege > 0);
		}

		/// <summary>
		/// 显示牵绊属性介绍
		/// </summary>
		/// <param name="btn">Button.</param>
		public void ShowAttriIntro(GameObject btn) {
			string msg = LocalizationHelper.FormatString("LOCAL_TEXT_CS_666");
			MessageHelper.ShowNormalText(msg, LocalizationHelper.FormatString("LOCAL_TEXT_CS_667"));
		}

		public class FriendComparer : System.Collections.Generic.IComparer<FriendInfo> {
			/// <summary>
			/// Higher likability sorts first. Equal likability falls back to higher power first
			/// through the negated CompareTo, so powers 2000 and 1000 at the same likability sort
			/// as 2000, then 1000.
			/// </summary>
			public int Compare(FriendInfo x, FriendInfo y) {
				if (x.Likability > y.Likability) {
					return -1;
				}
				else if (x.Likability == y.Likability) {
					return -x.Power.CompareTo(y.Power);
				}
				return 1; 
			}
		}
	}
}
