/*
 * Drives the PvP leaderboard tab. PvpRankPageUI wraps each entry of PvpManager's rank list for a
 * LoopScrollView, binds each row through its PlayerInfoItem, and fills a separate slot with the
 * user's own entry built from local hero data. RankInfoItem adds a rank number, which becomes an
 * honour sprite for ranks 1 to 3.
 */
using UnityEngine;
using System.Collections.Generic;
using FensaVel.UI;
using FensaVel;
using IxdeZo.Data;






public class RankInfoItem : IxdeZo.UI.PlayerInfoItem
{
	protected UnityEngine.GameObject sprite_honour;
	private UILabel label_rank;
	private Transform sprite_npc;
	
	/// <summary>
	/// Repeats the base Awake steps instead of calling base. Because LoadContent is virtual, the
	/// override below runs here, and it performs the base lookups first.
	/// </summary>
	protected override void Awake()
	{
		LoadContent();
		if (this.GetComponent<UIButton>() != null)
		{
			UIEventListener.Get(this.gameObject).onClick = delegate(GameObject go) 
			{
				FriendsManager.Instance.ShowSimpleInfo(thisHeroInfo.HeroUUID);
			};
		}
	}
	protected override void LoadContent()
	{
		base.LoadContent();
		sprite_honour = MMUIHelper.FindDeepChild(this.gameObject, "sprite_honour").gameObject;
		label_rank = MMUIHelper.FindDeepChild<UILabel>(this.gameObject, "label_rank");
		sprite_npc = MMUIHelper.FindDeepChild(this.gameObject, "sprite_npc");
	}
	
	public override void RefreshUI()
	{
		base.RefreshUI();
		int myRank = 0;
		// Uses the same key cases as the base RefreshUI, which runs first and fills the shared
		// labels; any unmatched key uses the PVP rank.
		switch(key)
		{
		case "Power":
			myRank = thisHeroInfo.PowerRank;
			break;
		case "PVP":
			myRank = thisHeroInfo.CurrentPvpRank;
			break;
		case "Stage":
			myRank = thisHeroInfo.StageRank;
			break;
		case "Bonus":
			myRank = thisHeroInfo.BonusRank;
			break;
		default:
			myRank = thisHeroInfo.CurrentPvpRank;
			break;
		}
		label_rank.text = myRank.ToString();
		if(sprite_npc != null)
		{
			sprite_npc.gameObject.SetActive(thisHeroInfo.HeroUUID.Length < 7);
		}
		// Ranks 1 to 3 replace the number with a sprite named from the rank, so 2 gives "5.5_2_2".
		// A rank of 0, a negative rank, or 4 and above shows the plain number.
		if (myRank <= 3 && myRank > 0)
		{
			label_rank.gameObject.SetActive(false);
			sprite_honour.gameObject.SetActive(true);
			sprite_honour.GetComponent<UISprite>().spriteName = "5.5_2_" + myRank.ToString();
		}
		else 
		{
			label_rank.gameObject.SetActive(true);
			sprite_honour.gameObject.SetActive(false);
		}
	}
}

namespace IxdeZo.UI
{
	public abstract class baseRankPage : UnityEngine.MonoBehaviour
	{
		public virtual void RefreshUI()
		{
		}

		public virtual void ClosePanel()
		{
		}
	}

	public  class PvpRankPageUI : baseRankPage
	{
		private GameObject myRankItem;
		private LoopScrollView enemy_panel;
		private GameObject label_load;

		private void LoadContent()
		{
			myRankItem = MMUIHelper.FindDeepChild(this.gameObject, "myRankItem").gameObject;
			enemy_panel = MMUIHelper.FindDeepChild<LoopScrollView>(this.gameObject, "enemy_panel");
			if(MMUIHelper.FindDeepChild(this.gameObject, "label_load") != null)
			{
				label_load = MMUIHelper.FindDeepChild(this.gameObject, "label_load").gameObject;
			}
		}

		/// <summary>
		/// Unlike RefreshUI, this hides the list but still refreshes the user's own slot.
		/// </summary>
		public override void ClosePanel ()
		{
			if(label_load != null)
			{
				label_load.SetActive(true);
			}
			enemy_panel.gameObject.SetActive(false);
			RefreshMe();
		}
		
		void Awake ()
		{
			LoadContent();
		}
		public override void RefreshUI ()
		{
			if(label_load != null)
			{
				label_load.SetActive(false);
			}
			enemy_panel.gameObject.SetActive(true);
			RefreshRank();
			RefreshMe();
		}
		public void RefreshMe()
		{
			var heroInfo = User.Me.CurHero;
			var myself = new PvpSimpleInfo(heroInfo.HeroUUID,(int)User.Me.CurHero.TotalPower,heroInfo.UserHeroName,heroInfo.HeroType,(int)heroInfo.CurLevel,heroInfo.CurrentPvpRank,(int)(MonthCardManager.Instance.CurrentUserType) -1, (int)PrivilegeManager.Instance.UserPrivilege,(int)UpgradeManager.Instance.currentLevel,(int)heroInfo.CurMaxStage,heroInfo.BonusScore);
			myself.FightPower = (int)User.Me.CurHero.TotalPower;
			// The key "Pvp" matches no case label, because the switch compares case-sensitively,
			// so the default branch shows fight power and CurrentPvpRank.
			myRankItem.GetComponent<RankInfoItem>().SetHeroInfo(myself, "Pvp");
		}
		public void RefreshRank()
		{
			List<LoopItemData> heroListData = new List<LoopItemData>();
			List<PvpSimpleInfo> SimpleInfoList = new List<PvpSimpleInfo>();
			
			SimpleInfoList = PvpManager.Instance.RankList;
			
			for(int i=0; i < SimpleInfoList.Count; i++)
			{
				heroListData.Add(new PlayerInfoItem.PlayerInfoData(SimpleInfoList[i]));
			}
			enemy_panel.CommonInitOrReset(heroListData, OnInitHeroData);
		}
		
		private void OnInitHeroData(LoopItemObject heroData,LoopItemData itemData)
		{
			// The as-cast gives null for any type other than PlayerInfoData, which would fail on
			// the next line; RefreshRank only adds that type. No key is passed, so each row uses
			// the default branch.
			PlayerInfoItem.PlayerInfoData data = itemData as PlayerInfoItem.PlayerInfoData;
			
			PlayerInfoItem item = heroData.widget.GetComponent<PlayerInfoItem>();
			item.SetHeroInfo(data.ThisHeroInfo);
		}
	}
}
