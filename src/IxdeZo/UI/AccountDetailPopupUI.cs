/*
 * Shows the current player's account details in a popup: hero head and frame, VIP and card status,
 * rebirth, power, stage, social and guild info, equipped pets and genius slots. LoadContent finds
 * every widget by child name and fills the Pets map. OnInitialize then wires the buttons and
 * subscribes to the "Data" channel. Each OnWindowOpen redraws everything through RefreshUI and
 * RefreshGenius. After that, only a "ChangeName" message that arrives while the window is active
 * triggers RefreshUI again, and genius slots are redrawn only on open. Values are read straight
 * from singleton managers and User.Me.CurHero at refresh time, so nothing is cached between
 * refreshes.
 */
using UnityEngine;
using System.Collections;
using FensaVel.UI;
using System.Collections.Generic;
using IxdeZo.Data;

namespace IxdeZo.UI
{
	public class AccountDetailPopupUI : MMUIBaseWindow 
	{
		/// <summary>
		/// X position of the first genius slot; each later slot sits distance units further right,
		/// as computed in RefreshGenius.
		/// </summary>
		float startX = -237;
		float distance = 95.2f;

		private GameObject baseInfo;
		private GameObject detailInfo;
		private GameObject closeButton;
		private UISprite headIcon;
		private UISprite headFrame;
		private GameObject privilege;
		private UILabel label_privilege;
		private UILabel label_nameTitle;
		private UILabel label_level;
		private UILabel label_guildName;
		private UISprite guild_spri;
		private GameObject btn_changeName;
		private GameObject btn_changeFrame;
		private UISprite userTypeIcon;
		private UILabel label_userType;
		private UISprite rebornIcon;
		private UILabel label_reborn;
		private UILabel label_heroType;
		private UILabel label_power;
		private UILabel label_curStage;
		private UILabel label_rebornInfo;
		private UILabel label_bonusScore;
		private UILabel label_pvpInfo;
		private UILabel label_friendInfo;
		private UILabel label_geniusInfo;
		private UILabel label_dungeonInfo;
		private UILabel label_secretStageInfo;
		private UILabel label_id;
		private	Transform geniusPanel;
		private	AccountPetHeadHelper Pet1;
		private	AccountPetHeadHelper Pet2;
		private	AccountPetHeadHelper Pet3;
		public GameObject commonInfoGenius;
		public GameObject emptyGenius;

		/// <summary>
		/// Maps pet slot numbers 1 to 3 to their head widgets. It is filled once in LoadContent,
		/// and Dictionary.Add throws on a duplicate key, so LoadContent must not run twice on one
		/// instance.
		/// </summary>
		Dictionary<int,AccountPetHeadHelper> Pets = new Dictionary<int, AccountPetHeadHelper>();

		public void Register(string type)
		{
			MessageManager.Instance.AddListener(EventHandler,type);
		}
		
		public void Obsolete()
		{

		}

		/// <summary>
		/// Ignores every message while the window is hidden, since the next OnWindowOpen redraws
		/// anyway. Only the "ChangeName" key is handled, and it redraws the base and detail info
		/// but leaves the genius slots untouched.
		/// </summary>
		public void EventHandler(string key, Hashtable hash)
		{
			if(this.gameObject.activeSelf)
			{
				switch(key)
				{
				case "ChangeName":
					RefreshUI();
					break;
				}
			}
		}

		/// <summary>
		/// Every lookup depends on a child name in the window's hierarchy, so renaming a node there
		/// breaks the matching line here. This must finish before OnInitialize, which hands
		/// closeButton and the two change buttons to UIEventListener.
		/// </summary>
		public override void LoadContent()
		{
			base.LoadContent();
			baseInfo = MMUIHelper.FindDeepChild(this.gameObject, "baseInfo").gameObject;
			detailInfo = MMUIHelper.FindDeepChild(this.gameObject, "detailInfo").gameObject;
			closeButton = MMUIHelper.FindDeepChild(this.gameObject, "closeButton").gameObject;
			headIcon = MMUIHelper.FindDeepChild<UISprite>(baseInfo, "headIcon");
			headFrame = MMUIHelper.FindDeepChild<UISprite>(baseInfo, "headFrame");
			privilege = MMUIHelper.FindDeepChild(baseInfo, "privilege").gameObject;
			label_privilege = MMUIHelper.FindDeepChild<UILabel>(privilege, "label_privilege");
			label_nameTitle = MMUIHelper.FindDeepChild<UILabel>(baseInfo, "label_nameTitle");
			label_level = MMUIHelper.FindDeepChild<UILabel>(baseInfo, "label_level");
			btn_changeName = MMUIHelper.FindDeepChild(this.gameObject, "btn_changeName").gameObject;
			btn_changeFrame = MMUIHelper.FindDeepChild(this.gameObject, "btn_changeFrame").gameObject;
			userTypeIcon = MMUIHelper.FindDeepChild<UISprite>(baseInfo, "userTypeIcon");
			label_userType = MMUIHelper.FindDeepChild<UILabel>(baseInfo, "label_userType");
			rebornIcon = MMUIHelper.FindDeepChild<UISprite>(baseInfo, "rebornIcon");
			label_reborn = MMUIHelper.FindDeepChild<UILabel>(baseInfo, "label_reborn");
			label_heroType = MMUIHelper.FindDeepChild<UILabel>(baseInfo, "label_heroType");
			label_power = MMUIHelper.FindDeepChild<UILabel>(baseInfo, "label_power");
			label_curStage = MMUIHelper.FindDeepChild<UILabel>(detailInfo, "label_curStage");
			label_rebornInfo = MMUIHelper.FindDeepChild<UILabel>(detailInfo, "label_rebornInfo");
			label_bonusScore = MMUIHelper.FindDeepChild<UILabel>(detailInfo, "label_bonusScore");
			label_pvpInfo = MMUIHelper.FindDeepChild<UILabel>(detailInfo, "label_pvpInfo");
			label_friendInfo = MMUIHelper.FindDeepChild<UILabel>(detailInfo, "label_friendInfo");
			label_geniusInfo = MMUIHelper.FindDeepChild<UILabel>(detailInfo, "label_geniusInfo");
			label_dungeonInfo = MMUIHelper.FindDeepChild<UILabel>(detailInfo, "label_dungeonInfo");
			label_secretStageInfo = MMUIHelper.FindDeepChild<UILabel>(detailInfo, "label_secretStageInfo");
			label_id = MMUIHelper.FindDeepChild<UILabel>(this.gameObject, "label_id");
			guild_spri = MMUIHelper.FindDeepChild<UISprite>(detailInfo, "guild_spri");
			label_guildName = MMUIHelper.FindDeepChild<UILabel>(detailInfo, "label_guildName");

			
			geniusPanel = MMUIHelper.FindDeepChild( this.gameObject, "geniusPanel" );

			Pet1 = MMUIHelper.FindDeepChild<AccountPetHeadHelper>( this.gameObject, "Pet1" );
			Pet2 = MMUIHelper.FindDeepChild<AccountPetHeadHelper>( this.gameObject, "Pet2" );
			Pet3 = MMUIHelper.FindDeepChild<AccountPetHeadHelper>( this.gameObject, "Pet3" );

			Pets.Add( 1, Pet1 );
			Pets.Add( 2, Pet2 );
			Pets.Add( 3 , Pet3 );
		}

		/// <summary>
		/// OnDestroy removes only the "Data" listener, so the type registered here must stay "Data"
		/// for the two to match.
		/// </summary>
		public override void OnInitialize()
		{
			base.OnInitialize();
			UIEventListener.Get(closeButton).onClick = ClosePage;
			UIEventListener.Get(btn_changeName).onClick = ChangeName;
			UIEventListener.Get(btn_changeFrame).onClick = ChangeFrame;
			Register("Data");
		}

		public override void OnDestroy()
		{
			MessageManager.Instance.RemoveListener(EventHandler,"Data");
			base.OnDestroy();
		}

		public override void OnWindowOpen(Hashtable hash, MMUIWindowInfo windowInfoData)
		{
			base.OnWindowOpen(hash, windowInfoData);
			RefreshUI();
			RefreshGenius();
		}
		
		private void RefreshUI()
		{
			headIcon.spriteName = HeroUIUtil.GetHeroHeadIconName(User.Me.CurHero);
			headFrame.spriteName = HeroUIUtil.GetHeadFrameSpriteName(User.Me.CurHero.FrameID);
			label_privilege.text = "VIP" + PrivilegeManager.Instance.UserPrivilege.ToString();
			// The badge is hidden when the privilege's integer value is zero or less, but the
			// label text is set either way.
			privilege.SetActive((int)PrivilegeManager.Instance.UserPrivilege>0);
			label_nameTitle.text = User.Me.CurHero.UserHeroName;
			label_level.text = "Lv" + User.Me.CurHero.CurLevel.ToString();

			if(MonthCardManager.Instance.CurrentUserType == PrivilegeType.Normal)
			{
				userTypeIcon.gameObject.SetActive(false);
			}
			else
			{
				userTypeIcon.gameObject.SetActive(true);
				// The sprite suffix is the user type's integer value minus one, so a type whose
				// value is 2 selects "ding_10_1". The label picks one text for MonthCard and the
				// other for every remaining non-Normal type.
				userTypeIcon.spriteName = "ding_10_" + ((int)(MonthCardManager.Instance.CurrentUserType-1)).ToString();
				label_userType.text = MonthCardManager.Instance.CurrentUserType==PrivilegeType.MonthCard ? LocalizationHelper.FormatString("LOCAL_TEXT_CS_92") : LocalizationHelper.FormatString("LOCAL_TEXT_CS_93");
			}

			// The rebirth badge shows only for a positive level. Its sprite suffix is the level's
			// string form, so level 3 selects "ding_8_3".
			if((int)UpgradeManager.Instance.ReBornLevel <= 0)
			{
				rebornIcon.gameObject.SetActive(false);
			}
			else
			{
				rebornIcon.gameObject.SetActive(true);
				rebornIcon.spriteName = "ding_8_" + UpgradeManager.Instance.ReBornLevel.ToString();
				label_reborn.text = LocalizationHelper.FormatString("LOCAL_TEXT_CS_94",UpgradeManager.Instance.ReBornLevel.ToString());
			}

			label_heroType.text = HeroUIUtil.GetHeroTypeDes(User.Me.CurHero.HeroType , (int)(UpgradeManager.Instance.currentLevel));
			label_power.text = User.Me.CurHero.TotalPower.ToString();
			label_curStage.text = StageManager.Instance.CurrentStage.LocalName;
			label_rebornInfo.text = UpgradeManager.Instance.UpgradeLevel.ToString();
			label_bonusScore.text = User.Me.CurHero.BonusScore.ToString();
			label_pvpInfo.text = User.Me.CurHero.TopPvpRank.ToString();
			// The denominator 100 is fixed text and is not read from any setting.
			label_friendInfo.text = FriendsManager.Instance.FriendsList.Count.ToString() + "/100";
			label_geniusInfo.text = User.Me.CurHero.GeniusList.Count.ToString();
			label_dungeonInfo.text = DungeonManager.Instance.GetFarthestDungeonName();
			// Cleared first so an earlier secret stage does not linger when the current info has
			// ID 0.
			label_secretStageInfo.text = string.Empty;

			if(SecretStageManager.Instance.CurrentSecretInfo.ID != 0)
			{
				label_secretStageInfo.text = SecretStageManager.Instance.CurrentSecretInfo.ToString();
			}

			label_id.text = "id: " + User.Me.CurHero.HeroUUID;

			// Refresh Pet Head
			foreach( KeyValuePair<int, AccountPetHeadHelper> item in Pets )
			{
				// Every head is cleared with null first, so slots beyond the current pet count
				// show as empty after a pet is removed.
				item.Value.Refresh(null);
			}
			
			// Slots are numbered from 1. Each i from 1 to CurrentPetSlot.Count must be a key of
			// both CurrentPetSlot and Pets, and Pets holds only 1 to 3, so the slot count must not
			// exceed 3.
			for( int i =1;i<=PetManager.Instance.CurrentPetSlot.Count; i++)
			{
				Pets[ i ].Refresh( PetManager.Instance.CurrentPetSlot[ i ]);
			}

			// The guild icon and name come from BasicGuildData. Outside a guild the icon is hidden
			// and label_guildName is not written.
			if (GuildDataManager.Instance.MyCurrentGuildStatus.IsInGuild )
			{
				guild_spri.gameObject.SetActive(true);
				guild_spri.spriteName = "5.8_tb_" + GuildDataManager.Instance.MyCurrentGuildStatus.BasicGuildData.GuildIconID.ToString();
				label_guildName.text = GuildDataManager.Instance.MyCurrentGuildStatus.BasicGuildData.GuildName;
			}
			else
			{
				guild_spri.gameObject.SetActive(false);
			}
		}
		
		/// <summary>
		/// Rebuilds the genius row from scratch: old children are destroyed, then one item per
		/// GeniusSlotInfo entry is placed by its slot key. The x position is (key - 1) * 95.2 -
		/// 237, so key 1 lands at -237, key 2 at -141.8 and key 3 at -46.6, with y and z at 0.
		/// </summary>
		public void RefreshGenius()
		{
			MMUIHelper.DestroyAllChildren(geniusPanel);
			
			foreach( KeyValuePair<int, GeniusInfo> genius in User.Me.CurHero.GeniusSlotInfo )
			{
				GameObject item = GenerateGenius(genius.Value);
				item.transform.localPosition = new Vector3((genius.Key -1)* distance + startX , 0 , 0);
			}
		}
		
		/// <summary>
		/// A null slot gets the emptyGenius placeholder, and a filled slot gets commonInfoGenius,
		/// filled through heroInfoGeniusItem.RefreshUI. Scale is set after parenting because
		/// assigning transform.parent keeps the world scale. Position is left to the caller.
		/// </summary>
		public GameObject GenerateGenius(GeniusInfo genius)
		{
			if (genius == null) {
					GameObject go1 = Instantiate (emptyGenius) as GameObject;
					go1.transform.parent = geniusPanel;
					go1.transform.localScale = new Vector3 (0.85f, 0.85f, 0.85f);
					return go1;
			} else {
					GameObject go2 = Instantiate (commonInfoGenius) as GameObject;
					go2.GetComponent<heroInfoGeniusItem>().RefreshUI (genius);
					go2.transform.parent = geniusPanel;
					go2.transform.localScale = new Vector3 (0.85f, 0.85f, 0.85f);
					return go2;
			}
		}

		private void ClosePage(GameObject button)
		{
			// Closes by window name, so this string must match the name the popup is opened under.
			MMUIManager.Instance.CloseWindow("AccountDetailPopup");
		}

		private void ChangeName(GameObject btn)
		{
			MMUIManager.Instance.OpenWindow("ChangeNamePopup");
		}
		
		private void ChangeFrame(GameObject btn)
		{
		}
	}
}
