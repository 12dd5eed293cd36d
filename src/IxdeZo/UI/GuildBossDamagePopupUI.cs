/*
 * Shows a guild boss damage ranking popup with two tabs: a ranking of guilds, and a ranking of the
 * members of the player's own guild. The tab handlers set curTagMode, swap the two tab sprites and
 * set the title. RefreshUI then rebuilds the part for the current mode and hides the other. Each
 * list is handed to a LoopScrollView as wrapper items, and its callbacks fill each row widget from
 * its wrapper. A listener on the "Data" channel refreshes the popup when
 * "refreshGuildBossRankPopup" is cast while it is active.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using IxdeZo.Data;
using FensaVel.UI;

namespace IxdeZo.UI
{
	public class GuildBossDamagePopupUI : MMUIBaseWindow {
	
		public GameObject GuildBossDamageRankItem;
		
		UIScrollView rankScroll;
		GameObject myRankItem;
		GameObject closeBtn;
		GameObject guildRankPart;
		GameObject memberRankPart;
		
		public GameObject GuildBossDamagePRankItem;
		GameObject myPRankItem;
		UIScrollView pRankScroll;
		
		GameObject tag1;
		UISprite tag1sprite;
		GameObject tag2;
		UISprite tag2sprite;
		
		UILabel titleLabel;
		
		/// <summary>
		/// 1 selects the guild ranking and 2 the member ranking; RefreshUI treats any value other
		/// than 1 as the member ranking.
		/// </summary>
		int curTagMode = 1;
		/// <summary>
		/// OnInitialize attaches click handlers to closeBtn, tag1 and tag2, so LoadContent's child
		/// lookups must already have run.
		/// </summary>
		public override void OnInitialize ()
		{
			base.OnInitialize ();
			
			Register("Data");
			
			UIEventListener.Get(closeBtn).onClick = OnCloseBtnClick;
			UIEventListener.Get(tag1).onClick = OnTag1Click;
			UIEventListener.Get(tag2).onClick = OnTag2Click;
		}
		
		public override void OnWindowOpen (Hashtable hash, MMUIWindowInfo windowInfoData)
		{
			base.OnWindowOpen (hash, windowInfoData);
			
			// Each open resets the popup to the guild tab, which already triggers a refresh before
			// the RefreshUI call below.
			OnTag1Click(tag1);
			
			RefreshUI();
		}
		
		public override void LoadContent()
		{
			rankScroll = MMUIHelper.FindDeepChild(gameObject,"RankScroll").gameObject.GetComponent<UIScrollView>();
			myRankItem = MMUIHelper.FindDeepChild(gameObject,"MyGuildRankItem").gameObject;
			closeBtn = MMUIHelper.FindDeepChild(gameObject,"closeBtn").gameObject;
			guildRankPart = MMUIHelper.FindDeepChild(gameObject,"GuildRank").gameObject;
			memberRankPart = MMUIHelper.FindDeepChild(gameObject,"PlayerRank").gameObject;
			
			myPRankItem = MMUIHelper.FindDeepChild(gameObject,"MyRankItem").gameObject;
			pRankScroll = MMUIHelper.FindDeepChild(gameObject,"PRankScroll").gameObject.GetComponent<UIScrollView>();
			
			tag1 = MMUIHelper.FindDeepChild(gameObject,"tag1state").gameObject;
			tag2 = MMUIHelper.FindDeepChild(gameObject,"tag2state").gameObject;
			tag1sprite = tag1.GetComponent<UISprite>();
			tag2sprite = tag2.GetComponent<UISprite>();
			
			titleLabel = MMUIHelper.FindDeepChild(gameObject,"title").gameObject.GetComponent<UILabel>();
		}
		
		public void Register(string type){
			Singleton<MessageManager>.Instance.AddListener(EventHandler,type);
		}
		
		public void Obsolete(){
		}
		
		/// <summary>
		/// Events on the "Data" channel also arrive while the window is hidden, so the activeSelf
		/// check skips rebuilding an inactive popup.
		/// </summary>
		public void EventHandler(string key,Hashtable hash){
			if(gameObject.activeSelf && key=="refreshGuildBossRankPopup"){
				RefreshUI();
			}
		}
		
		void OnCloseBtnClick(GameObject btn)
		{
			Singleton<MMUIManager>.Instance.CloseWindow("GuildBossDamagePopup");
		}
		
		void OnTag1Click(GameObject btn)
		{
			curTagMode = 1;
			tag1sprite.spriteName = "4.1_button_2_1";
			tag2sprite.spriteName = "4.1_button_2_2";
			
			titleLabel.text = LocalizationHelper.FormatString("LOCAL_TEXT_CS_139");
			
			RefreshUI();
		}
		
		void OnTag2Click(GameObject btn)
		{
			curTagMode = 2;
			tag1sprite.spriteName = "4.1_button_2_2";
			tag2sprite.spriteName = "4.1_button_2_1";
			
			titleLabel.text = LocalizationHelper.FormatString("LOCAL_TEXT_CS_140");
			// Unlike tab 1, this handler does not call RefreshUI itself; the member view is
			// rebuilt only when RefreshUI next runs.
			Singleton<GuildDataManager>.Instance.GetGuildMemberList();
		}
		
		public void RefreshUI()
		{
			if(!gameObject.activeSelf)
				return;
			if(curTagMode == 1)
				RefreshGuildRank();
			else
				RefreshPlayerRank();
		}
		
		private void RefreshGuildRank()
		{
			guildRankPart.SetActive(true);
			memberRankPart.SetActive(false);
			
			// Hidden first so it stays hidden when no entry carries the player's guild name; if
			// several entries match, the last one fills the item.
			myRankItem.SetActive(false);
			foreach(var item in Singleton<GuildDataManager>.Instance.MyCurrentGuildStatus.BossInfo.GuildRankDataList)
			{
				if(item.GuildName == Singleton<GuildDataManager>.Instance.MyCurrentGuildStatus.BasicGuildData.GuildName)
				{
					myRankItem.SetActive(true);
					myRankItem.GetComponent<GuildBossRankItemUI>().RefreshItem(item);
				}
			}
			
			List<LoopItemData> allData = new List<LoopItemData>();
			List<GuildBossGuildRankShowData> guildBossRankDataList = Singleton<GuildDataManager>.Instance.MyCurrentGuildStatus.BossInfo.GuildRankDataList;
			for(var i = 0 ; i < guildBossRankDataList.Count ; i ++)
			{
				GuildBossRankScrollData dd = new GuildBossRankScrollData(guildBossRankDataList[i]);
				allData.Add(dd);
			}
			// Rows are filled on demand, and OnInitMemberData maps each GuildBossRankScrollData
			// back to its guild entry.
			rankScroll.gameObject.GetComponent<LoopScrollView>().CommonInitOrReset(allData,OnInitMemberData);
			
		}
		
		void OnInitMemberData(LoopItemObject member,LoopItemData itemData)
		{
			var data = itemData as GuildBossRankScrollData;
			GuildBossRankItemUI rankItem = member.widget.GetComponent<GuildBossRankItemUI>();
			rankItem.RefreshItem(data.guildData);
		}
		
		private void RefreshPlayerRank()
		{
			guildRankPart.SetActive(false);
			memberRankPart.SetActive(true);
			
			myPRankItem.SetActive(false);
			
			// thisDamageList is a working copy that the sort below empties, so the guild's own
			// member list keeps its order.
			List<GuildMemberInfo> upDamageList = new List<GuildMemberInfo>();
			List<GuildMemberInfo> thisDamageList = new List<GuildMemberInfo>();
			foreach(var member in Singleton<GuildDataManager>.Instance.MyCurrentGuildStatus.GuildMemberList)
			{
				thisDamageList.Add(member);
			}
			
			GuildMemberInfo bb = null;
			
			// This is a selection sort by damage, highest first: each pass takes the largest
			// remaining value (compared as int) and moves it to upDamageList. The comparison is
			// strict, so ties keep their original order; damages 5, 9, 5 come out as 9, then the
			// first 5, then the second 5.
			while(thisDamageList.Count>0)
			{
				 bb = thisDamageList[0];
				for(var i = 0 ; i < thisDamageList.Count ; i++)
				{
					if((int)thisDamageList[i].GuildBossDamage > (int)bb.GuildBossDamage)
					{
						bb = thisDamageList[i];
					}
				}
				
				upDamageList.Add(bb);
				thisDamageList.Remove(bb);
				
			}
			
			
			// Ranks follow list position, so tied members still get distinct ranks such as 1, 2
			// and 3.
			for(var i = 0 ; i < upDamageList.Count ; i++){
				upDamageList[i].damageRank = i+1;
			}
			
			for(var i = 0 ; i < upDamageList.Count ; i++)
			{
				// The current hero is matched by UserHeroName; if nobody matches, the personal row
				// stays hidden.
				if(upDamageList[i].UserHeroName == User.Me.CurHero.UserHeroName)
				{
					myPRankItem.SetActive(true);
					myPRankItem.GetComponent<GuildBossDamagePRankItem>().RefreshUI(upDamageList[i]);
				}
			}
			
			List<LoopItemData> allData = new List<LoopItemData>();
			for(var i = 0 ; i < upDamageList.Count ; i ++)
			{
				GuildMemberData dd = new GuildMemberData(upDamageList[i]);
				allData.Add(dd);
			}
			pRankScroll.gameObject.GetComponent<LoopScrollView>().CommonInitOrReset(allData,OnInitPMemberData);
		}
		
		void OnInitPMemberData(LoopItemObject member,LoopItemData itemData)
		{
			GuildMemberData data = itemData as GuildMemberData;
			GuildBossDamagePRankItem rankItem = member.widget.GetComponent<GuildBossDamagePRankItem>();
			rankItem.RefreshUI(data.thisMemberInfo);
		}
	}
}
