/*
 * Displays one guild boss kill reward entry: a boss icon, a title with the boss name, reward item
 * icons and a claim button. The button's state shows whether the reward is recorded as claimed and
 * whether it is available. InitializeMailColumn must run before the button is pressed, because it
 * stores the boss data and builds guildBossRewardDataList from up to three prize slots. Claiming
 * grants and logs those rewards, marks the boss level in GuildDataManager's
 * BossKillPrizeRecordList, saves that list and casts "refreshGuildLoot" on the "Data" channel.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using FensaVel.UI;
using IxdeZo.Data;

namespace IxdeZo.UI
{
	public class GuildBossKillRewardColumn : MonoBehaviour {
	
		/// <summary>
		/// There is one prefab per reward category, and InitializeMailColumn picks the prefab by
		/// reward type.
		/// </summary>
		public GameObject MailItemC;
		public GameObject MailItemE;
		public GameObject MailItemG;
		public GameObject MailItemI;
		public GameObject MailItemP;
		public GameObject MailItemJ;
		
		GameObject TitleLabel;
		GameObject AlreadyRec;
		UISprite bossIcon;
		
		GuildBossData thisBossData;
		
		GameObject RecieveButton;
		
		GameObject ItemBar;
		
		MailData thisMailData = new MailData();
		
		/// <summary>
		/// Holds the icons created by the last initialisation; they are destroyed at the start of
		/// the next one.
		/// </summary>
		List<GameObject> MailItemObjectList = new List<GameObject>();
		
		public void Register(string type){
			Singleton<MessageManager>.Instance.AddListener(EventHandler,type);
		}
		
		public void Obsolete(){
		}
		
		public void EventHandler(string key,Hashtable hash){
		}
		
		void Awake () {
		
			// Children are found by name, so the prefab must contain TitleLabel, AlreadyRec, icon,
			// RecieveButton and ItemBar.
			TitleLabel = MMUIHelper.FindDeepChild(gameObject,"TitleLabel").gameObject;
			AlreadyRec = MMUIHelper.FindDeepChild(gameObject,"AlreadyRec").gameObject;
			bossIcon = MMUIHelper.FindDeepChild(gameObject,"icon").gameObject.GetComponent<UISprite>();
			RecieveButton = MMUIHelper.FindDeepChild(gameObject,"RecieveButton").gameObject;
			ItemBar = MMUIHelper.FindDeepChild(gameObject,"ItemBar").gameObject;
			
			Register ("Data");
			
			UIEventListener.Get(RecieveButton).onClick = OnRecieveButtonClick;
		}
		
		/// <summary>
		/// These are the rewards granted on claim; each InitializeMailColumn call replaces this
		/// list.
		/// </summary>
		List<CommonRewardData> guildBossRewardDataList = new List<CommonRewardData>();
		
		void OnRecieveButtonClick(GameObject button)
		{
			//弹气泡
			RewardHelper.ShowCommonRewardPopup(guildBossRewardDataList,0f,0f);
			
			//获得奖励
			RewardHelper.GetReward(guildBossRewardDataList,RewardSourceType.Guild);

			RewardHelper.RewardFigureOut(guildBossRewardDataList,IxviVexDataLog.ChangeType.GuildBossKill);
			
			//记录领取奖励
			while(Singleton<GuildDataManager>.Instance.BossKillPrizeRecordList.Count < thisBossData.LevelID)
			{
				// Pads the list with unclaimed entries so that index LevelID - 1 exists. For
				// example, with LevelID 4 and a list of 2, two false entries are added and index 3
				// is then set to true.
				Singleton<GuildDataManager>.Instance.BossKillPrizeRecordList.Add(false);
			}
			Singleton<GuildDataManager>.Instance.BossKillPrizeRecordList[thisBossData.LevelID-1] = true;
			Singleton<GuildDataManager>.Instance.SaveGuildBossRewardData();
			
			//刷新界面
			
			Singleton<MessageManager>.Instance.CastEvent("Data","refreshGuildLoot");
		}
		
		public void InitializeMailColumn(GuildBossData thisData,bool isAvailable)
		{
			thisBossData = thisData;
			
			// Only levels 1 to 12 have an icon here; any other LevelID leaves the sprite unchanged
			// from its previous use.
			switch(thisData.LevelID)
			{
				case 1:bossIcon.spriteName = "BOSSH_1_1";break;
				case 2:bossIcon.spriteName = "BOSSH_1_2";break;
				case 3:bossIcon.spriteName = "BOSSH_1_3";break;
				case 4:bossIcon.spriteName = "BOSSH_3_1";break;
				case 5:bossIcon.spriteName = "BOSSH_3_2";break;
				case 6:bossIcon.spriteName = "BOSSH_3_3";break;
				case 7:bossIcon.spriteName = "BOSSH_4_1";break;
				case 8:bossIcon.spriteName = "BOSSH_4_2";break;
				case 9:bossIcon.spriteName = "BOSSH_4_3";break;
				case 10:bossIcon.spriteName = "BOSSH_2_1";break;
				case 11:bossIcon.spriteName = "BOSSH_2_2";break;
				case 12:bossIcon.spriteName = "BOSSH_2_3";break;
			}
			
			for(var i = 0 ; i < MailItemObjectList.Count ; i++ ){
				Destroy(MailItemObjectList[i]);
			}
			
			List<CommonRewardData> prizeDataList = new List<CommonRewardData>();
			
			// A prize slot counts only when its value is non-zero, and its type string must name a
			// CommonRewardType, since Enum.Parse throws otherwise.
			if(thisData.PrizeValue1!= 0)
			{
				CommonRewardData prizeData1 = new CommonRewardData((CommonRewardType)System.Enum.Parse(typeof(CommonRewardType),thisData.PrizeType1),thisData.PrizeID1,thisData.PrizeValue1);
				prizeDataList.Add(prizeData1);
			}
			if(thisData.PrizeValue2 != 0)
			{
				CommonRewardData prizeData2 = new CommonRewardData((CommonRewardType)System.Enum.Parse(typeof(CommonRewardType),thisData.PrizeType2),thisData.PrizeID2,thisData.PrizeValue2);
				prizeDataList.Add(prizeData2);
			}
			if(thisData.PrizeValue3 != 0)
			{
				CommonRewardData prizeData3 = new CommonRewardData((CommonRewardType)System.Enum.Parse(typeof(CommonRewardType),thisData.PrizeType3),thisData.PrizeID3,thisData.PrizeValue3);
				prizeDataList.Add(prizeData3);
			}
			
			// OnRecieveButtonClick grants this list, which is the same list the icons below are
			// built from.
			guildBossRewardDataList = prizeDataList;
			
			// i is the index in prizeDataList, so icons sit 96 units apart starting at x = -90;
			// three prizes land at -90, 6 and 102. A type that matches no branch gets no icon but
			// still takes its slot position, which leaves a gap.
			for(var i = 0 ; i < prizeDataList.Count ; i++)
			{
				CommonRewardType rewardType  = prizeDataList[i].RewardType;
				
				if( rewardType == CommonRewardType.Gold
			      || rewardType == CommonRewardType.Diamond
			      || rewardType == CommonRewardType.Melten
			      || rewardType == CommonRewardType.Honour
			      ||rewardType == CommonRewardType.GuildGold)
				{
					GameObject mailItem = GameObject.Instantiate(MailItemC) as GameObject;
					mailItem.transform.parent = ItemBar.transform;
					mailItem.transform.localPosition = new Vector3(-90 + 96*i,-9,0);
					mailItem.transform.localScale = new Vector3(1,1,1);
					MailItemUI ss = mailItem.GetComponent<MailItemUI>();
					ss.InitialMailItem(prizeDataList[i]);
					MailItemObjectList.Add(mailItem);
				}
				else if( rewardType == CommonRewardType.Genius
			      || rewardType == CommonRewardType.GeniusFrag)
				{
					GameObject mailItem = GameObject.Instantiate(MailItemG) as GameObject;
					mailItem.transform.parent = ItemBar.transform;
					mailItem.transform.localPosition = new Vector3(-90 + 96*i,-9,0);
					mailItem.transform.localScale = new Vector3(1,1,1);
					MailItemUI ss = mailItem.GetComponent<MailItemUI>();
					ss.InitialMailItem(prizeDataList[i]);
					MailItemObjectList.Add(mailItem);
				}
				else if( rewardType == CommonRewardType.Equip
			      || rewardType == CommonRewardType.Fashion
				  ||rewardType == CommonRewardType.FashionReward)
				{
					GameObject mailItem = GameObject.Instantiate(MailItemE) as GameObject;
					mailItem.transform.parent = ItemBar.transform;
					mailItem.transform.localPosition = new Vector3(-90 + 96*i,-9,0);
					mailItem.transform.localScale = new Vector3(1,1,1);
					MailItemUI ss = mailItem.GetComponent<MailItemUI>();
					ss.InitialMailItem(prizeDataList[i]);
					MailItemObjectList.Add(mailItem);
				}
				else if( rewardType == CommonRewardType.Item)
				{
					GameObject mailItem = GameObject.Instantiate(MailItemI) as GameObject;
					mailItem.transform.parent = ItemBar.transform;
					mailItem.transform.localPosition = new Vector3(-90 + 96*i,-9,0);
					mailItem.transform.localScale = new Vector3(1,1,1);
					MailItemUI ss = mailItem.GetComponent<MailItemUI>();
					ss.InitialMailItem(prizeDataList[i]);
					MailItemObjectList.Add(mailItem);
				}
				else if( rewardType == CommonRewardType.Pet
			      || rewardType == CommonRewardType.PetFrag)
				{
					GameObject mailItem = GameObject.Instantiate(MailItemP) as GameObject;
					mailItem.transform.parent = ItemBar.transform;
					mailItem.transform.localPosition = new Vector3(-90 + 96*i,-9,0);
					mailItem.transform.localScale = new Vector3(1,1,1);
					MailItemUI ss = mailItem.GetComponent<MailItemUI>();
					ss.InitialMailItem(prizeDataList[i]);
					MailItemObjectList.Add(mailItem);
				}
				else if( rewardType == CommonRewardType.Jewel)
				{
					GameObject mailItem = GameObject.Instantiate(MailItemJ) as GameObject;
					mailItem.transform.parent = ItemBar.transform;
					mailItem.transform.localPosition = new Vector3(-90 + 96*i,-9,0);
					mailItem.transform.localScale = new Vector3(1,1,1);
					MailItemUI ss = mailItem.GetComponent<MailItemUI>();
					ss.InitialMailItem(prizeDataList[i]);
					MailItemObjectList.Add(mailItem);
				}
			}
			
			// The button is first reset to its claimable look and hidden; the check below then
			// shows either AlreadyRec or the button.
			RecieveButton.SetActive(false);
			RecieveButton.GetComponent<UISprite>().spriteName = "4.1_button_1_2";
			RecieveButton.GetComponent<UIButton>().normalSprite = "4.1_button_1_2";
			MMUIHelper.FindDeepChild(RecieveButton,"ButtonLabel").gameObject.GetComponent<UILabel>().text = LocalizationHelper.FormatString("LOCAL_TEXT_CS_145");
			RecieveButton.GetComponent<UIButton>().enabled = true;
			RecieveButton.GetComponent<BoxCollider>().enabled = true;
			AlreadyRec.SetActive(false);
	        // The Count test keeps index LevelID - 1 in range, so levels that were never recorded
	        // count as unclaimed.
	        if (Singleton<GuildDataManager>.Instance.BossKillPrizeRecordList.Count >= thisData.LevelID && Singleton<GuildDataManager>.Instance.BossKillPrizeRecordList[thisData.LevelID-1]) 
			{
				AlreadyRec.SetActive(true);
	        }
			else
	        {
				RecieveButton.SetActive(true);
	        }
			
			// Unavailable overrides both earlier outcomes: the button is shown with the other
			// sprite and label but cannot be clicked, and AlreadyRec is hidden even if the reward
			// was recorded as claimed.
			if(!isAvailable)
			{
				RecieveButton.SetActive(true);
				RecieveButton.GetComponent<UISprite>().spriteName = "4.1_button_1_1";
				RecieveButton.GetComponent<UIButton>().normalSprite = "4.1_button_1_1";
				MMUIHelper.FindDeepChild(RecieveButton,"ButtonLabel").gameObject.GetComponent<UILabel>().text = LocalizationHelper.FormatString("LOCAL_TEXT_CS_146");
				RecieveButton.GetComponent<BoxCollider>().enabled = false;
				RecieveButton.GetComponent<UIButton>().enabled = false;
				AlreadyRec.SetActive(false);
			}
			
			// Expects MonsterList to hold a monster whose ID equals BOSSID; that monster's name
			// fills the title.
			MonsterInfo boss = Singleton<MonsterManager>.Instance.MonsterList.Find(m=>m.ID == thisData.BOSSID).GetCopy();
			TitleLabel.GetComponent<UILabel>().text = LocalizationHelper.FormatString("LOCAL_TEXT_CS_147",boss.Name);
		}
	}
}
