/*
 * Renders one row of the PvP history list. Awake looks up the child widgets, SetRecordInfo stores
 * a PvpRecordInfo, and RefreshUI maps it to the name, head icon and frame, privilege badge, win or
 * lose sprite, rank change and meet time. The nested PvpRecordData wraps a record so a
 * LoopScrollView can hold it.
 */
using UnityEngine;
using FensaVel.UI;
using IxdeZo.Data;
using FensaVel;

namespace IxdeZo.UI
{
	public class PlayerRecordItem : UnityEngine.MonoBehaviour 
	{
		protected GameObject HeroName;
		protected UILabel label_privilege;
		protected UnityEngine.GameObject privilege;
		private UILabel label_heroType;
		private UILabel label_power;
		private UISprite headIcon;
		private UISprite headFrame;
		private UILabel label_time;
		private UILabel label_rankChange;
		private UISprite sprite_win;
		private UISprite upOrdown;
		private Transform sprite_npc;
		private PvpRecordInfo thisRecordInfo;

		private void LoadContent()
		{
			headIcon = MMUIHelper.FindDeepChild<UISprite>(this.gameObject, "headIcon");
			headFrame = MMUIHelper.FindDeepChild<UISprite>(this.gameObject, "headFrame");
			HeroName = MMUIHelper.FindDeepChild(this.gameObject, "HeroName").gameObject;
			label_time = MMUIHelper.FindDeepChild<UILabel>(this.gameObject, "label_time");
			label_rankChange = MMUIHelper.FindDeepChild<UILabel>(this.gameObject, "label_rankChange");
			sprite_win = MMUIHelper.FindDeepChild<UISprite>(this.gameObject, "sprite_win");
			upOrdown = MMUIHelper.FindDeepChild<UISprite>(this.gameObject, "upOrdown");
			label_privilege = MMUIHelper.FindDeepChild<UILabel>(this.gameObject, "label_privilege");
			privilege = MMUIHelper.FindDeepChild(this.gameObject, "privilege").gameObject;
			sprite_npc = MMUIHelper.FindDeepChild(this.gameObject, "sprite_npc");
		}

		void Awake ()
		{
			LoadContent();
		}

		public void SetRecordInfo(PvpRecordInfo hero)
		{
			thisRecordInfo = hero;
			RefreshUI();
		}

		public void RefreshUI()
		{
			privilege.SetActive(thisRecordInfo.Privilege> 0);
			HeroName.GetComponent<HeroNameUI>().RefreshName(thisRecordInfo.Name, thisRecordInfo.RebornLevel, thisRecordInfo.CardType, thisRecordInfo.CurLevel);
			label_privilege.text = "VIP" + thisRecordInfo.Privilege.ToString();
			headIcon.spriteName = HeroUIUtil.GetHeroHeadIconName(thisRecordInfo.HeroType);
			headFrame.spriteName = HeroUIUtil.GetHeadFrameSpriteName(thisRecordInfo.FrameId);
			sprite_win.spriteName = thisRecordInfo.IsWin == true ? "5.5_3_1" : "5.5_3_2";
			// These three checks split RankDelta by sign. A delta of 5 shows "+5" in green, -3
			// shows "-3" in red (the minus comes from ToString), and 0 hides the label.
			if(thisRecordInfo.RankDelta > 0)
			{
				label_rankChange.gameObject.SetActive(true);
				label_rankChange.text = "+" + thisRecordInfo.RankDelta.ToString();
				label_rankChange.color = new Color(0.0f, 1.0f, 0.2274509f);
			}
			if(thisRecordInfo.RankDelta == 0)
			{
				label_rankChange.gameObject.SetActive(false);
			}
			if(thisRecordInfo.RankDelta < 0)
			{
				label_rankChange.gameObject.SetActive(true);
				label_rankChange.text = thisRecordInfo.RankDelta.ToString();
				label_rankChange.color = new Color(1.0f, 0.2117647f, 0.0f);
			}
			// The arrow follows the same split. Because it is hidden at 0, the second sprite
			// chosen on the next line is only seen for negative changes.
			upOrdown.gameObject.SetActive(thisRecordInfo.RankDelta != 0);
			upOrdown.spriteName = thisRecordInfo.RankDelta > 0 ? "5.5_4_1" : "5.5_4_2";


			label_time.text = TimeViewHelper.GetTimeString(thisRecordInfo.PvpMeetTime);

			// The null check covers the case where LoadContent found no sprite_npc child. When the
			// child exists, it is shown only for identifiers shorter than 7 characters: a
			// 5-character UUID shows it and a 10-character one hides it.
			if(sprite_npc != null)
			{
				sprite_npc.gameObject.SetActive(thisRecordInfo.UUID.Length < 7);
			}
		}

		public class PvpRecordData : LoopItemData
		{
			public PvpRecordInfo thisRecord;

			public PvpRecordData(PvpRecordInfo record) : base()
			{
				thisRecord = record;
			}
		}
	}
}
