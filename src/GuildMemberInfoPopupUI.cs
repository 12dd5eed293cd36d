/*
 * Shows one guild member's details in a popup and offers rank actions on that member. LoadContent
 * finds the widgets by child name. OnInitialize hooks the four buttons to those widget fields, so
 * the widgets must be found before it runs. A "memberPopup" message on the "Data" channel passes a
 * GuildMemberInfo to InitPopup. InitPopup stores it in thisMember, fills the labels, and shows
 * buttons according to the viewer's rank and the member's rank. The button handlers act on
 * thisMember, either directly or after a NormalMessagePopup confirmation that carries a yes
 * action.
 */
using System.Collections;
using System;
using System.Collections.Generic;
using FensaVel.UI;
using UnityEngine;
using IxdeZo;
using IxdeZo.Data;
using IxdeZo.UI;

public class GuildMemberInfoPopupUI : MMUIBaseWindow
{
	public GameObject GeniusBlockPrefeb;
	private GameObject closeBtn;
	private GameObject changeLeaderBtn;
	private GameObject changeAuthorBtn;
	private GameObject kickBtn;
	private GameObject geniusParent;
	
	private UISprite headIcon;
	private UISprite headLine;
	private UILabel nameLabel;
	private UILabel lvlLabel;
	private UILabel heroTypeLabel;
	private UILabel powerLabel;
	
	/// <summary>
	/// Only InitPopup sets this field, and every button handler reads it, so the handlers need a
	/// "memberPopup" message to have arrived first.
	/// </summary>
	private GuildMemberInfo thisMember;
	
	private List<GameObject> geniusBlockList = new List<GameObject>();
	
	public override void OnInitialize()
	{
		base.OnInitialize();
		
		// Subscribes EventHandler to the "Data" channel, and EventHandler then filters by key.
		this.Register("Data");
		this.geniusBlockList.Clear();
		// Each button field must already hold the object LoadContent found, because
		// UIEventListener.Get attaches to that object.
		UIEventListener.Get(this.closeBtn).onClick = new UIEventListener.VoidDelegate(this.OnCloseButtonClick);
		UIEventListener.Get(this.changeLeaderBtn).onClick = new UIEventListener.VoidDelegate(this.OnChangeLeaderButtonClick);
		UIEventListener.Get(this.changeAuthorBtn).onClick = new UIEventListener.VoidDelegate(this.OnChangeAuthorButtonClick);
		UIEventListener.Get(this.kickBtn).onClick = new UIEventListener.VoidDelegate(this.OnKickButtonClick);
	}
	
	public override void OnWindowOpen(System.Collections.Hashtable hash, MMUIWindowInfo windowInfoData)
	{
		base.OnWindowOpen(hash, windowInfoData);
	}
	
	public override void LoadContent()
	{
		// Each lookup assumes the prefab holds a child with exactly this name somewhere under the
		// window.
		this.headIcon = MMUIHelper.FindDeepChild(this.gameObject, "headIcon").gameObject.GetComponent<UISprite>();
		this.nameLabel = MMUIHelper.FindDeepChild(this.gameObject, "label_name").gameObject.GetComponent<UILabel>();
		this.lvlLabel = MMUIHelper.FindDeepChild(this.gameObject, "label_level").gameObject.GetComponent<UILabel>();
		this.heroTypeLabel = MMUIHelper.FindDeepChild(this.gameObject, "label_heroType").gameObject.GetComponent<UILabel>();
		this.powerLabel = MMUIHelper.FindDeepChild(this.gameObject, "label_power").gameObject.GetComponent<UILabel>();
		this.closeBtn = MMUIHelper.FindDeepChild(this.gameObject, "btn_close").gameObject;
		this.changeLeaderBtn = MMUIHelper.FindDeepChild(this.gameObject, "btn_changeLeader").gameObject;
		this.changeAuthorBtn = MMUIHelper.FindDeepChild(this.gameObject, "btn_changeAuthor").gameObject;
		this.kickBtn = MMUIHelper.FindDeepChild(this.gameObject, "btn_kick").gameObject;
		this.geniusParent = MMUIHelper.FindDeepChild(this.gameObject, "talentColumn").gameObject;
		this.headLine = MMUIHelper.FindDeepChild(this.gameObject, "headLine").gameObject.GetComponent<UISprite>();
	}
	#region event handler

	public void Register(string type)
	{
		MessageManager.Instance.AddListener(this.EventHandler, type);
	}

	public void Obsolete()
	{
	}

	public void EventHandler(string key, Hashtable hash)
	{
		// activeSelf checks only this object's own flag, so a closed, inactive popup ignores
		// member messages.
		if (!this.gameObject.activeSelf)
		{
			return;
		}
		if (key == "memberPopup")
		{
			// The "as" cast yields null unless newValue is a GuildMemberInfo, and InitPopup reads
			// data.HeroType at once.
			this.InitPopup(hash["newValue"] as GuildMemberInfo);
		}
	}

	#endregion
	
	#region function
	
	private void OnCloseButtonClick(GameObject btn)
	{
		MMUIManager.Instance.CloseWindow("GuildMemberInfoPopup",null);
	}
	
	private void OnChangeLeaderButtonClick(GameObject btn)
	{
		// The delegate reads thisMember when the player confirms, not when the button is clicked,
		// so it acts on whichever member is shown at that moment.
		Action yesAction = delegate
		{
			GuildDataManager.Instance.ChangeLeader(this.thisMember.HeroUUID);
		};
		
		string noticeString = LocalizationHelper.FormatString("LOCAL_TEXT_CS_607");
		
		MMUIManager.Instance.OpenWindow("NormalMessagePopup", MMUIHelper.Hash(
				"content", noticeString,
				"action_yes", yesAction));
	}
	
	private void OnChangeAuthorButtonClick(GameObject btn)
	{
		// The button's own label records its mode. InitPopup writes the LOCAL_TEXT_CS_175 text for
		// ordinary members, which leads here to ImproveMember. It writes the LOCAL_TEXT_CS_174
		// text for vice leaders, which falls to DemoteMember. Both places must change together.
		if (btn.transform.FindChild("Label").GetComponent<UILabel>().text == LocalizationHelper.FormatString("LOCAL_TEXT_CS_175"))
		{
			GuildDataManager.Instance.ImproveMember(this.thisMember.HeroUUID);
		}
		else
		{
			GuildDataManager.Instance.DemoteMember(this.thisMember.HeroUUID);
		}
	}
	
	private void OnKickButtonClick(GameObject btn)
	{
		// The leader can never be kicked, and a vice leader can be kicked only when the viewer is
		// the leader. Both refusals show the same LOCAL_TEXT_CS_608 message.
		if (this.thisMember.MemberAuthor == GuildAuthor.Leader)
		{
			MessageHelper.ShowShortMessage(LocalizationHelper.FormatString("LOCAL_TEXT_CS_608"));
			return;
		}
		
		// This case is reachable because InitPopup shows the kick button to a vice leader viewing
		// another vice leader.
		if (this.thisMember.MemberAuthor == GuildAuthor.ViceLeader && GuildDataManager.Instance.MyCurrentGuildStatus.MyAuthor != GuildAuthor.Leader)
		{
			MessageHelper.ShowShortMessage(LocalizationHelper.FormatString("LOCAL_TEXT_CS_608"));
			return;
		}
		
		Action yesAction = delegate
		{
			GuildDataManager.Instance.KickMember(this.thisMember.HeroUUID);
		};
		
		string noticeString = LocalizationHelper.FormatString("LOCAL_TEXT_CS_609");
		
		MMUIManager.Instance.OpenWindow("NormalMessagePopup", MMUIHelper.Hash(
				"content", noticeString,
				"action_yes", yesAction));
		
		
	}
	
	
	public void InitPopup(GuildMemberInfo data)
	{
		this.thisMember = data;
		// Only the four hero types set a head sprite, so the default case keeps the sprite of the
		// member shown before.
		switch (data.HeroType)
		{
		case HeroType.Archer:
			this.headIcon.spriteName = "ding_2_3";
			break;
		case HeroType.Warrior:
			this.headIcon.spriteName = "ding_2_2";
			break;
		case HeroType.Mage:
			this.headIcon.spriteName = "ding_2_4";
			break;
		case HeroType.Knight:
			this.headIcon.spriteName = "ding_2_1";
			break;
		default:
			break;
		}
		
		// The hero-type text is built from TotalLevel, while the level label below uses CurLevel.
		// For example, CurLevel 35 gives "Lv35".
		this.heroTypeLabel.text = LocalizationHelper.FormatString("LOCAL_TEXT_CS_88", HeroUIUtil.GetHeroTypeDes(data.HeroType, data.TotalLevel));
		this.nameLabel.text = data.UserHeroName;
		this.lvlLabel.text = "Lv" + data.CurLevel.ToString();
		this.powerLabel.text = LocalizationHelper.FormatString("LOCAL_TEXT_CS_70", data.FightPower.ToString());
		this.headLine.spriteName = HeroUIUtil.GetHeadFrameSpriteName(data.UpgradeLevel);
		
		// Each button is hidden first and shown again only when the rules allow it, so nothing
		// carries over from the previous member.
		this.changeLeaderBtn.SetActive(false);
		if (GuildDataManager.Instance.MyCurrentGuildStatus.MyAuthor == GuildAuthor.Leader)
		{
			this.changeLeaderBtn.SetActive(true);
		}
		
		this.kickBtn.SetActive(false);
		// A leader or vice leader sees the kick button for any member except the leader.
		if (GuildDataManager.Instance.MyCurrentGuildStatus.MyAuthor == GuildAuthor.Leader ||
			GuildDataManager.Instance.MyCurrentGuildStatus.MyAuthor == GuildAuthor.ViceLeader)
		{
			this.kickBtn.SetActive(true);
			if (this.thisMember.MemberAuthor == GuildAuthor.Leader)
			{
				this.kickBtn.SetActive(false);
			}
		}
		
		this.changeAuthorBtn.SetActive(false);
		// Only a leader viewer gets the rank button. A leader viewing a vice leader sees the
		// LOCAL_TEXT_CS_174 text, which demotes. A leader viewing anyone else below leader sees
		// the LOCAL_TEXT_CS_175 text, which promotes.
		if (GuildDataManager.Instance.MyCurrentGuildStatus.MyAuthor == GuildAuthor.Leader)
		{
			if (this.thisMember.MemberAuthor == GuildAuthor.Leader)
			{
				// This return is the last step, so a leader target simply leaves the rank button
				// hidden.
				return;
			}
			if (this.thisMember.MemberAuthor == GuildAuthor.ViceLeader)
			{
				this.changeAuthorBtn.SetActive(true);
				this.changeAuthorBtn.transform.FindChild("Label").GetComponent<UILabel>().text = LocalizationHelper.FormatString("LOCAL_TEXT_CS_174");
			}
			else
			{
				this.changeAuthorBtn.SetActive(true);
				this.changeAuthorBtn.transform.FindChild("Label").GetComponent<UILabel>().text = LocalizationHelper.FormatString("LOCAL_TEXT_CS_175");
			}
		}
		
	}
	
	
	#endregion
}
