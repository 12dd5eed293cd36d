/*
 * Renders one player entry, either in a scrolling list or in a fixed slot. Awake looks up the
 * child widgets once, SetHeroInfo stores the player info and a display key, and RefreshUI copies
 * the fields into labels and sprites. The key decides what the second label shows. The nested
 * PlayerInfoData wraps the info so a LoopScrollView can hold it until an item widget is bound to
 * it.
 */
using UnityEngine;
using FensaVel.UI;
using IxdeZo.Data;
using FensaVel;

namespace IxdeZo.UI
{
	public class PlayerInfoItem : UnityEngine.MonoBehaviour 
	{
		protected GameObject HeroName;
		protected UILabel label_heroType;
		protected UILabel label_power;
		protected UISprite headIcon;
		protected UISprite headFrame;
		protected UILabel label_privilege;
		protected GameObject privilege;
		protected PvpSimpleInfo thisHeroInfo;
		protected string key;
		
		protected virtual void Awake ()
		{
			LoadContent();
			// The click handler is wired only when the object carries a UIButton, and it reads
			// thisHeroInfo at click time, so it always uses whatever SetHeroInfo stored last.
			if (this.GetComponent<UIButton>() != null)
			{
				UIEventListener.Get(this.gameObject).onClick = delegate(GameObject go) 
				{
					FriendsManager.Instance.ShowSimpleInfo(thisHeroInfo.HeroUUID);
				};
			}
		}
		protected virtual void LoadContent()
		{
			HeroName = MMUIHelper.FindDeepChild(this.gameObject, "HeroName").gameObject;
			label_heroType = MMUIHelper.FindDeepChild<UILabel>(this.gameObject, "label_heroType");
			label_power = MMUIHelper.FindDeepChild<UILabel>(this.gameObject, "label_power");
			headIcon = MMUIHelper.FindDeepChild<UISprite>(this.gameObject, "headIcon");
			headFrame = MMUIHelper.FindDeepChild<UISprite>(this.gameObject, "headFrame");
			label_privilege = MMUIHelper.FindDeepChild<UILabel>(this.gameObject, "label_privilege");
			privilege = MMUIHelper.FindDeepChild(this.gameObject, "privilege").gameObject;
		}

		// Use this for initialization
		void Start () 
		{
		
		}
		
		// Update is called once per frame
		void Update () 
		{
		
		}

		public virtual void RefreshUI()
		{
			label_heroType.text = MMUIHelper.BuildString(HeroUIUtil.GetHeroTypeDes(thisHeroInfo.HeroType, thisHeroInfo.TotalLevel));
			// The match is case-sensitive. "Power", "PVP" and any other key, including the default
			// empty string, show fight power with a localized prefix; "Stage" and "Bonus" format
			// the max stage or the bonus score instead.
			switch(key)
			{
			case "Power":
				label_power.text = MMUIHelper.BuildString(LocalizationHelper.FormatString("LOCAL_CS_TEXT_OLD_50"), ": ", thisHeroInfo.FightPower);
				break;
			case "PVP":
				label_power.text = MMUIHelper.BuildString(LocalizationHelper.FormatString("LOCAL_CS_TEXT_OLD_50"), ": ", thisHeroInfo.FightPower);
				break;
			case "Stage":
				label_power.text = LocalizationHelper.FormatString("LOCAL_TEXT_CS_238",thisHeroInfo.CurMaxStage);
				break;
			case "Bonus":
				label_power.text = LocalizationHelper.FormatString("LOCAL_TEXT_CS_193",thisHeroInfo.BonusScore);
				break;
			default:
				label_power.text = MMUIHelper.BuildString(LocalizationHelper.FormatString("LOCAL_CS_TEXT_OLD_50"), ": ", thisHeroInfo.FightPower);
				break;
			}
			HeroName.GetComponent<HeroNameUI>().RefreshName(thisHeroInfo.UserHeroName, thisHeroInfo.RebornLevel, thisHeroInfo.CardType, (int)thisHeroInfo.CurLevel);
			headIcon.spriteName = HeroUIUtil.GetHeroHeadIconName(thisHeroInfo.HeroType);
			headFrame.spriteName = HeroUIUtil.GetHeadFrameSpriteName(thisHeroInfo.FrameID);
			// A privilege of 3 gives "VIP3". The badge object is hidden for 0 or below, so the
			// label text is only seen when the privilege is positive.
			label_privilege.text = "VIP" + thisHeroInfo.Privilege.ToString();
			privilege.SetActive(thisHeroInfo.Privilege > 0);
		}

		public virtual void SetHeroInfo(PvpSimpleInfo hero, string key1 = "")
		{
			// Both fields are set before RefreshUI because it reads both of them.
			key = key1;
			thisHeroInfo = hero;
			RefreshUI();
		}
		public class PlayerInfoData : LoopItemData
		{
			public PvpSimpleInfo ThisHeroInfo;

			public PlayerInfoData(PvpSimpleInfo hero): base()
			{
				ThisHeroInfo = hero;
			}
		}
	}
}
