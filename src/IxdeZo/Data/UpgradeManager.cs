/*
 * Tracks a hero's progress through alternating upgrade and rebirth steps, each level with its own
 * task list from local config tables. InitLocalData groups task rows by level and builds the label
 * lookups, and the derived properties turn currentLevel into the next target, its type and its
 * task list. GoUpgrade checks the tasks and then acts on the next step's type. For an upgrade it
 * sends a request at once. For a rebirth it first shows a confirmation popup, then rolls a genius
 * reward and sends a full hero snapshot to the server. Save, Load and LoadFromServer share one
 * UpgradeSaveData shape, so currentLevel, OnReborn and RebornGenius are persisted together.
 */
using System.Collections.Generic;
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;
using IxdeZo.UI;
using LitJson;
using FensaVel;
using FensaVel.Helper;
using FensaVel.UI;
using UnityEngine;

namespace IxdeZo.Data
{
	/// <summary>
	/// One shared instance holds the progress, the task and label lookups, and the pending rebirth
	/// reward between calls.
	/// </summary>
	[XLua.LuaCallCSharp(XLua.GenFlag.No)]
	[XLua.Hotfix(XLua.HotfixFlag.Stateless, false)]
	public class UpgradeManager : Singleton<UpgradeManager>
	{
		/// <summary>
		/// Count of completed steps: odd values end on an upgrade, even values on a rebirth, and 0
		/// means none done.
		/// </summary>
		public ObscuredInt currentLevel = 0;
		/// <summary>
		/// Rebirth countdown created in SendRevivalRequest; null until then, and stopped by the
		/// logout event.
		/// </summary>
		private TimeCounter tc;
		/// <summary>
		/// Genius fragment reward rolled by WhenRebornSuccess; the save methods read it only while
		/// OnReborn is true.
		/// </summary>
		public CommonRewardData RebornGenius;
		public Dictionary<int,UpgradeRewardLabelData> UpgradeRewardLabelDic = new Dictionary<int, UpgradeRewardLabelData>();
		/// <summary>
		/// For each hero type, the nickname, label and skill rows of every level.
		/// </summary>
		public Dictionary<HeroType,List<HeroTypeRewadLabel>> HeroTypeRewardLabelDic = new Dictionary<HeroType, List<HeroTypeRewadLabel>>();
		/// <summary>
		/// Tasks grouped by target level starting at 1; the largest key is MaxLevel.
		/// </summary>
		public Dictionary<int,List<UpgradeTaskInfo>> AllUpgradeTaskDic = new Dictionary<int,List<UpgradeTaskInfo>>();
		/// <summary>
		/// Every data key named by any task, gathered in InitLocalData; a set, so a key shared by
		/// several tasks is held once.
		/// </summary>
		public Org.BouncyCastle.Utilities.Collections.HashSet UpgradeTaskKeys = new Org.BouncyCastle.Utilities.Collections.HashSet();
		/// <summary>
		/// Set by WhenRebornSuccess and restored by the loaders; it tells the save methods to
		/// include RebornGenius.
		/// </summary>
		public bool OnReborn;
		//当前目标等级
		public ObscuredInt TargetLevel
		{
			get
			{
				// From currentLevel 4 the next step is number 5.
				return currentLevel + 1;
			}
		}

		//当前目标升级级数
		public ObscuredInt UpgradeLevel
		{
			get
			{
				// Upgrades done, counting the odd steps: currentLevel 5 gives 2 + 1 = 3 (steps 1,
				// 3, 5).
				return currentLevel / 2 + currentLevel % 2;
			}
		}

		//当前目标转生级数
		public ObscuredInt ReBornLevel
		{
			get
			{
				// Rebirths done, counting the even steps: currentLevel 5 gives 2 (steps 2, 4).
				return currentLevel / 2 ;
			}
		}

		public int MaxLevel
		{
			get
			{

				// Highest level that has tasks; 0 when no tasks are loaded.
				int tempMax = 0;
				foreach (var item in AllUpgradeTaskDic)
				{
					if (item.Key>tempMax)
					{
						tempMax = item.Key;
					}
				}
				return tempMax;
			}
		}

		public bool IsMax
		{
			get
			{
				// With tasks up to level 20 and currentLevel 20, target 21 exceeds it, so every
				// step is done.
				return TargetLevel > MaxLevel;
			}
		}

		public bool IsUpgradeAvailable
		{
			get
			{
				// Every task of the current list must be received; an empty list counts as ready.
				foreach (UpgradeTaskInfo item in CurrentUpgradeTaskList)
				{
					if (!item.IsReceived)
					{
						return false;
					}
				}
				return true;
			}
		}

		public UpgradeType TargetType
		{
			get
			{
				// Steps alternate starting with an upgrade: from an even count (0, 2, ...) the
				// next step is an upgrade, from an odd count a rebirth.
				if (currentLevel % 2 == 0)
				{
					return UpgradeType.Upgrade;
				}
				return UpgradeType.Reborn;
			}
		}

		public UpgradeType CurrentType
		{
			get
			{
				// Type of the last step done; currentLevel 0 reports Reborn although nothing has
				// been done yet.
				if (currentLevel % 2 == 1)
				{
					return UpgradeType.Upgrade;
				}
				return UpgradeType.Reborn;
			}
		}

		public string CurrentHeroRewardLabel
		{
			get
			{
                // Requires a row for the current hero's type whose Level equals TargetLevel, as do
                // the two properties below.
                return this.HeroTypeRewardLabelDic[User.Me.CurHero.HeroType].Find((HeroTypeRewadLabel t) => t.Level == (int)this.TargetLevel).Label1;
			}
		}

		public string CurrentHeroNickName
		{
			get
			{
                return this.HeroTypeRewardLabelDic[User.Me.CurHero.HeroType].Find((HeroTypeRewadLabel t) => t.Level == (int)this.TargetLevel).NickName;
			}
		}

		public SkillInfo CurrentRewardSkill
		{
			get
			{
                return this.HeroTypeRewardLabelDic[User.Me.CurHero.HeroType].Find((HeroTypeRewadLabel t) => t.Level == (int)this.TargetLevel).RewardSkill;
			}
		}

		public string GetHeroNickName(HeroType type, int upgradeLevel)
		{
			// Zero or less means no upgrade yet, so the plain hero type description is returned.
			if (upgradeLevel <= 0)
			{
				return HeroUIUtil.GetHeroTypeDes(type);
			}
			else
			{
				int level = upgradeLevel;
				// Levels above 10 reuse the level-10 nickname: 13 reads row 10.
				if (level > 10)
				{
					level = 10;
				}
				return HeroTypeRewardLabelDic[type].Find(t => t.Level == level).NickName;
			}
		}

		public List<string> RewardLabelList
		{
			get
			{
				List<string> tempList = new List<string>();
				// Five fixed label slots for TargetLevel; a level without a row yields an empty
				// list.
				if (UpgradeRewardLabelDic.ContainsKey(TargetLevel))
				{
					tempList.Add(UpgradeRewardLabelDic[TargetLevel].Label1);
					tempList.Add(UpgradeRewardLabelDic[TargetLevel].Label2);
					tempList.Add(UpgradeRewardLabelDic[TargetLevel].Label3);
					tempList.Add(UpgradeRewardLabelDic[TargetLevel].Label4);
					tempList.Add(UpgradeRewardLabelDic[TargetLevel].Label5);
				}
				// Null or empty slots are dropped, so the result holds 0 to 5 labels.
				return tempList.FindAll(t => !string.IsNullOrEmpty(t));
			}
		}

		public void RefreshData()
		{
			// Refetches each task of the current list; after an upgrade reply this is already the
			// new target's list.
			foreach (UpgradeTaskInfo item in CurrentUpgradeTaskList)
			{
				item.GetData(null, string.Empty);
			}
		}

		public void InitLabelDic()
		{
            // Must run only once: Add throws on a level that is already present.
            foreach (UpgradeRewardLabelData item in MonoSingleton<LocalData>.Instance.UpgradeReawrdLabelDataList)
			{
				UpgradeRewardLabelDic.Add(item.level, item);
			}
            foreach (UpgradeHeroTypeRewardData item in MonoSingleton<LocalData>.Instance.UpgradeHeroTypeDataList)
			{
				HeroTypeRewadLabel heroTypeRewardLabel = new HeroTypeRewadLabel(item);
				if (HeroTypeRewardLabelDic.ContainsKey(heroTypeRewardLabel.TheHeroType))
				{
					HeroTypeRewardLabelDic[heroTypeRewardLabel.TheHeroType].Add(heroTypeRewardLabel);
				}
				else
				{
					List<HeroTypeRewadLabel> list = new List<HeroTypeRewadLabel>();
					list.Add(heroTypeRewardLabel);
					HeroTypeRewardLabelDic.Add(heroTypeRewardLabel.TheHeroType, list);
				}
			}
		}

		public int RebornAsMaxLevel
		{
			get
			{
				// Sums MaxLevel of rows with Id from 1 to ReBornLevel: after 2 rebirths, rows 1
				// and 2 are added.
				int maxLevelSum = 0;
				foreach (UpgradeMaxLevel item in MonoSingleton<LocalData>.Instance.UpgradeMaxLevelList)
				{
					if (item.Id > 0 && item.Id <= ReBornLevel)
					{
						maxLevelSum = maxLevelSum + item.MaxLevel;
					}
				}
				return maxLevelSum;
			}
		}

        public List<UpgradeTaskInfo> CurrentUpgradeTaskList
		{
			get
			{
				// Past the last level, the final level's tasks are returned; with no tasks loaded,
				// MaxLevel is 0 and this lookup throws.
				if (AllUpgradeTaskDic.ContainsKey(TargetLevel))
				{
					return AllUpgradeTaskDic[TargetLevel];
				}
				else
				{
					return AllUpgradeTaskDic[MaxLevel];
				}
			}
		}

		#region implemented abstract members of SingletonBehaviour

		[SingletonData("Init")]
		public override void InitLocalData()
		{
            // Expects rows sorted by level with no gaps from 1. A level above the current key
            // count opens a new list, and any other level joins its existing key. For levels 1, 1,
            // 2: the first 1 opens key 1 (0 < 1), the second joins it (1 is not < 1), and 2 opens
            // key 2 (1 < 2). A row whose level has no key and does not exceed the count is
            // skipped.
            foreach (UpgradeTaskData item in MonoSingleton<LocalData>.Instance.UpgradeTaskDataList)
			{
				UpgradeTaskInfo upgradeTaskInfo = new UpgradeTaskInfo(item);
				if (AllUpgradeTaskDic.Keys.Count < upgradeTaskInfo.Level)
				{
					List<UpgradeTaskInfo> tempList = new List<UpgradeTaskInfo>();
					tempList.Add(upgradeTaskInfo);
					AllUpgradeTaskDic.Add((int)upgradeTaskInfo.Level, tempList);
				}
				else
				{
					int key = upgradeTaskInfo.Level;
					if (AllUpgradeTaskDic.ContainsKey(key))
					{
						AllUpgradeTaskDic[key].Add(upgradeTaskInfo);
					}
				}
			}
			// Runs after grouping, so only tasks kept in the dictionary contribute keys.
			foreach (var levelTasks in AllUpgradeTaskDic.Values)
			{
				foreach (var task in levelTasks)
				{
					foreach (var dataKey in task.dataKeyArray)
					{
						UpgradeTaskKeys.Add(dataKey);
					}

				}
			}
			this.InitLabelDic();
		}

		[SingletonData("InitEventListener")]
		public override void InitEventListener()
		{
			// Server replies reach HandlerServerEvent by event name.
			ServerManager.Instance.OnServerMessageEvent += HandlerServerEvent;
			// The hero's data gives back the upgrade that SaveUpgradeData sent (a pending rebirth among it).
			AccountManager.Instance.ServerDataEvent += delegate(JsonData data)
			{
				if (data.ContainsKey("upgradeData"))
				{
					LoadFromServer(data);
				}
			};
		}
		public  void AddQueue()
		{
			// Queues a RebornPopup carrying RebornGenius instead of opening a window directly.
			Singleton<MMUIManager>.Instance.EnqueueNewPopup("RebornPopup", MMUIHelper.Hash(new object[]
				{
					"Reward",
					this.RebornGenius
				}));
		}
		public void HandlerServerEvent(string eventName, JsonData data)
		{
			// Reply to the revivalHeroNew request from SendRevivalRequest; the character is logged
			// out.
			if (eventName == "revivalHeroNew")
			{
				MonoSingleton<MMSDKBrige>.Instance.LogoutCharacter(false);
			}
			if (eventName == "logout" && tc != null)
			{
				// Stops the rebirth countdown so the app does not quit after logout; the rebirth has ended.
				tc.Stop();
				GameManager.IsReborning = false;
			}
			// Reply to WhenUpgradeSuccess; currentLevel was raised before sending, so the popup
			// shows the new upgrade count.
			if (eventName == "upgradeHero")
			{
				Singleton<PetManager>.Instance.RefreshPetSlot();
				Singleton<MessageManager>.Instance.CastEvent("Data", null, currentLevel, "Upgrade_hero");
				RefreshData();
				Singleton<MMUIManager>.Instance.OpenWindow("UpgradePopup", MMUIHelper.Hash(new object[]
					{
						"UpgradeLevel",
						UpgradeLevel
					}));
				Singleton<FashionManager>.Instance.RefreshMyselfRoleFashion();
			}
		}

		[SingletonData("NewHeroData")]
		public override void InitNewHeroData()
		{
			// A new hero starts with no steps; OnReborn keeps whatever value it had, and Save
			// stores both.
			currentLevel = 0;
			Save();
		}

		public override void InitClassData()
		{
			base.InitClassData();
		}

		#endregion

		#region UI

		public void GoUpgrade()
		{
			// At the top level only a short notice is shown and nothing is sent.
			if (IsMax)
			{
				List<string> list = new List<string>();
				list.Add(LocalizationHelper.FormatString("LOCAL_CS_TEXT_OLD_54"));
				Singleton<MMUIManager>.Instance.OpenWindow("ShortPopUpWindow", MMUIHelper.Hash(new object[]
					{
						"MessageList",
						list
					}));
				return;
			}
			// Once all tasks are received, an upgrade is sent at once, while a rebirth waits for
			// the player's confirmation.
			if (IsUpgradeAvailable)
			{
				if (TargetType == UpgradeType.Upgrade)
				{
					WhenUpgradeSuccess();
				}
				else
				{
					ShowRevivalPopup();
				}
			}
			else
			{
				List<string> list = new List<string>();
				list.Add(LocalizationHelper.FormatString("LOCAL_CS_TEXT_OLD_96"));
				Singleton<MMUIManager>.Instance.OpenWindow("ShortPopUpWindow", MMUIHelper.Hash(new object[]
					{
						"MessageList",
						list
					}));
			}
		}

		public void WhenUpgradeSuccess()
		{
			// Raised first so Save and the request below both carry the new level.
			currentLevel++;

			// Statistics are reset before they are serialized below, so the request carries the
			// cleared values.
			Singleton<GameStatisticsData>.Instance.ResetWhenUpgradeOrRevive();
			Save();

			JsonData jd = new JsonData();
			jd["HeroUUID"] = User.Me.CurHero.HeroUUID;
			UpgradeSaveData usData = new UpgradeSaveData();
			usData.currentLevel = currentLevel;
			usData.OnReborn = OnReborn;
			// Any rebirth reward still flagged by OnReborn travels with the upgrade data.
			if (OnReborn)
			{
				usData.cSData = RebornGenius.GetSaveData();
			}
			else
			{
				usData.cSData = new CommonRewardSaveData();
			}

			jd["UpgradeData"] = JsonHelper.Serialize(usData);

			jd["GameStatisticData"] = JsonHelper.Serialize(Singleton<GameStatisticsData>.Instance.Save());
			// The local cache is flushed before the request goes out.
			MonoSingleton<LocalCacheDataManager>.Instance.SaveImmediately();
			MonoSingleton<ServerManager>.Instance.Send("upgradeHero", jd, "upgradeHero");
		}

		public void WhenRebornSuccess()
		{
			// Raised before the request that follows, which carries the new level, as an upgrade's is.
			currentLevel++;
			GeniusOccupationType targetType;
			// Warriors and archers draw from physical geniuses; every other hero type draws from
			// magic ones.
			if (User.Me.CurHero.HeroType == HeroType.Warrior || User.Me.CurHero.HeroType == HeroType.Archer)
			{
				targetType = GeniusOccupationType.Physical;
			}
			else
			{
				targetType = GeniusOccupationType.Magic;
			}
		
			
			var tempGenius = Singleton<GeniusManager>.Instance.GetRandomGenius(3, targetType);

			int fragNum = 0;

			// A genius the hero already owns yields its ChangeFragNum fragments; a new one yields
			// its unlockNextLevelHonour.
			if (User.Me.CurHero.ContainsGenius(tempGenius))
			{
				fragNum = tempGenius.ChangeFragNum;
			}
			else
			{
				fragNum = tempGenius.unlockNextLevelHonour;
			}
				
			CommonRewardData reward = new CommonRewardData(CommonRewardType.GeniusFrag,tempGenius, fragNum);
			RebornGenius = reward;
			// Set here so that SendRevivalRequest serializes the reward in UpgradeData.
			OnReborn = true;

			List<CommonRewardData> tempRewardList = new List<CommonRewardData>();
			tempRewardList.Add(reward);
			Singleton<ServerDataManager>.Instance.SendDrawingResult("RebornGift", tempRewardList);
			Singleton<MessageManager>.Instance.CastEvent("Data", null, currentLevel, "Reborn_hero");			
			int tempGeniusId = tempGenius.Id;
			// Logging needs the genius both in AllGeniusList and as a key of the hero's
			// GeniusFragList.
			IxviVexDataLog.LogItemProduce(tempGeniusId,Singleton<GeniusManager>.Instance.AllGeniusList.Find(t => t.Id == tempGeniusId).Name + "碎片", fragNum, 
				(int)User.Me.CurHero.GeniusFragList[tempGeniusId], RewardSourceType.Other,6);
		}

		public void ShowRevivalPopup()
		{
			// WhenRebornSuccess must run first: it raises the level and rolls the reward that
			// SendRevivalRequest then serializes.
			System.Action tempAction = () =>
			{
				this.WhenRebornSuccess();
				this.SendRevivalRequest();
			};
			var tempStr = LocalizationHelper.FormatString("LOCAL_TEXT_CS_381");
			Singleton<MMUIManager>.Instance.OpenWindow("NormalMessagePopup", MMUIHelper.Hash(new object[]
				{
					"content",
					tempStr,
					"action_yes",
					tempAction
				}));
		}

		public void SendRevivalRequest()
		{
			// Flags the rebirth and starts a countdown from 10. If it reaches 0 before a logout
			// event stops it, a message offers Application.Quit.
			GameManager.IsReborning = true;
			tc = TimeCounter.NewCounter(CounterTypeEnum.Down);
			tc.SetValue(10);
			tc.ClearEventList();
			tc.AddCounterEvent(0, () =>
				{
					MessageHelper.ShowNormalText(LocalizationHelper.FormatString("LOCAL_TEXT_CS_382"), LocalizationHelper.FormatString("LOCAL_TEXT_CS_383"), Application.Quit, true);
			},false);
			tc.Start();
			JsonData sendData = new JsonData();
			sendData["HeroUUID"] = User.Me.CurHero.HeroUUID;
			// From here the whole hero state is gathered into one request, covering common values,
			// upgrade data, attributes, equipment, skills, items, statistics, pets, store,
			// geniuses, jewels and counters.
			HeroCommonSaveData heroCommonSaveData = User.Me.CurHero.SaveCommonData();
			sendData["BagCapacity"] = heroCommonSaveData.BagCapacity;
			sendData["CurMaxStage"] = heroCommonSaveData.CurMaxStage;
			sendData["LeftAttribute"] = heroCommonSaveData.LeftAttribute;
			sendData["CurLevel"] = heroCommonSaveData.CurLevel;
			sendData["CurExp"] = (double)heroCommonSaveData.CurExp;
			sendData["Gold"] = (double)heroCommonSaveData.Gold;
			sendData["MeltValue"] = heroCommonSaveData.MeltValue;
			sendData["CurrentHonour"] = heroCommonSaveData.CurrentHonour;
			sendData["TotalHonour"] = heroCommonSaveData.TotalHonour;
			sendData["FriendCoin"] = heroCommonSaveData.FriendCoin;
			sendData["Diamond"] = heroCommonSaveData.Diamond;
			sendData["CurrentPower"] = (int)User.Me.CurHero.TotalPower;
			sendData["StageChestData"] = DBHelper.GetStringFromIntList(heroCommonSaveData.StageChestGetData);

			UpgradeSaveData data = new UpgradeSaveData();
			data.currentLevel = currentLevel;
			data.OnReborn = OnReborn;
			if (OnReborn)
			{
				data.cSData = RebornGenius.GetSaveData();
			}
			else
			{
				data.cSData = new CommonRewardSaveData();
			}

			sendData["UpgradeData"] = JsonHelper.Serialize(data);
			UserAttriSaveData uatttrData = new UserAttriSaveData();
			User.Me.CurHero.SaveAttriData(out uatttrData);
			sendData["Strength"] = (double)uatttrData.Strength;
			sendData["Spirit"] = (double)uatttrData.Spirit;
			sendData["Intelligence"] = (double)uatttrData.Intelligence;
			sendData["Agility"] = (double)uatttrData.Agility;
			sendData["Stamina"] = (double)uatttrData.Stamina;
			sendData["Luck"] = (double)uatttrData.Luck;
			List<EquipSaveData> bagEquipData = new List<EquipSaveData>();
			List<EquipSaveData> wearEquipData = new List<EquipSaveData>();
			List<EquipSaveData> forgeEquipData = new List<EquipSaveData>();
			string forgeCostData = "";
			User.Me.CurHero.SaveEquipData(out bagEquipData, out wearEquipData, out forgeEquipData, out forgeCostData);
			sendData["BagEquipData"] = JsonHelper.Serialize(bagEquipData);
			sendData["WearEquipData"] = JsonHelper.Serialize(wearEquipData);
			sendData["ForgeEquipData"] = JsonHelper.Serialize(forgeEquipData);
			sendData["ForgeCostData"] = forgeCostData;
			List<SkillSaveData> skillData = new List<SkillSaveData>();
			List<SkillSlotSaveData> skillSlotData = new List<SkillSlotSaveData>();
			User.Me.CurHero.SaveSkillData(out skillData, out skillSlotData);
			sendData["SkillData"] = JsonHelper.Serialize(skillData);
			sendData["SkillSlotData"] = JsonHelper.Serialize(skillSlotData);
			int skillHonour = 0;
			foreach (var item in User.Me.CurHero.SkillList)
			{
				// Total honour spent on skills, summed up to each skill's current level.
				skillHonour += item.GetTotalHonourNum(item.CurrentLevel);
			}
			sendData["SkillHonour"] = skillHonour;
			string itemData;
			User.Me.CurHero.SaveItemData(out itemData);
			sendData["ItemData"] = itemData;

			sendData["GameStatisticData"] = JsonHelper.Serialize(Singleton<GameStatisticsData>.Instance.Save());

			List<PetSaveData> petData = new List<PetSaveData>();
			List<PetSaveData> petSlotData = new List<PetSaveData>();
			Singleton<PetManager>.Instance.SavePetData(out petData);
			Singleton<PetManager>.Instance.SavePetSlotData(out petSlotData);
			sendData["PetData"] = JsonHelper.Serialize(petData);
			sendData["PetSlotData"] = JsonHelper.Serialize(petSlotData);

			List<NormalStoreItemSaveData> storeItemDatas = new List<NormalStoreItemSaveData>();
			Singleton<StoreManager>.Instance.SaveCommonStoreData(out storeItemDatas);
			sendData["StoreItemData"] = JsonHelper.Serialize(storeItemDatas);

			List<GeniusSaveData> geniusDatas = new List<GeniusSaveData>();
			foreach (var item in User.Me.CurHero.GeniusList)
			{
				geniusDatas.Add(item.GetSaveData());
			}
			sendData["GeniusData"] = JsonHelper.Serialize(geniusDatas);
			List<GeniusSlotSaveData> geniusSlotDatas = new List<GeniusSlotSaveData>();
			foreach (var item in User.Me.CurHero.GeniusSlotInfo)
			{
				// Empty genius slots are left out; each saved entry pairs the slot key with the
				// genius Id.
				if (item.Value != null)
				{
					geniusSlotDatas.Add(new GeniusSlotSaveData(item.Key, item.Value.Id));
				}
			}
			sendData["GeniusSlotData"] = JsonHelper.Serialize(geniusSlotDatas);
			List<GeniusFragSaveData> geniusFragDatas = new List<GeniusFragSaveData>();
			foreach (var item in User.Me.CurHero.GeniusFragList)
			{
				geniusFragDatas.Add(new GeniusFragSaveData(item.Key, item.Value));
			}
			sendData["GeniusFragData"] = JsonHelper.Serialize(geniusFragDatas);

			// Genius chest data is always sent as an empty JSON array.
			sendData["GeniusChestData"] = "[]";

			List<EquipJewelSaveData> equipedList;
			Singleton<JewelManager>.Instance.SaveEquipedList(out equipedList);
			sendData["EquipedJewelData"] = JsonHelper.Serialize(equipedList);

			Dictionary<int, int> normalJewelBag = new Dictionary<int, int>();

			// Copied entry by entry into a plain Dictionary<int, int> before serializing.
			foreach (var item in Singleton<JewelManager>.Instance.JewelsBag)
			{
				normalJewelBag.Add(item.Key, item.Value);
			}
			sendData["BagJewelData"] = JsonHelper.Serialize(normalJewelBag);

			GameCountSaveData gcData;

			Dictionary<int, int> itemUseList;
			Dictionary<int, int> itemGetList;
			Dictionary<int, int> geniusUseList;
			Dictionary<int, int> geniusGetList;
			Dictionary<int, int> petGetList;
			Dictionary<int, int> jewelGetList;
			Dictionary<int, int> jewelUseList;

			// Fills the counter data and the seven per-id get and use tables sent below.
			Singleton<GameCountManager>.Instance.SaveWhenReborn(out gcData, out itemGetList, out itemUseList, out geniusGetList, out geniusUseList, out petGetList, out jewelGetList, out jewelUseList);

			sendData["ItemGetList"] = JsonHelper.Serialize(itemGetList);
			sendData["ItemUseList"] = JsonHelper.Serialize(itemUseList);
			sendData["GeniusUseList"] = JsonHelper.Serialize(geniusUseList);
			sendData["GeniusGetList"] = JsonHelper.Serialize(geniusGetList);
			sendData["PetGetList"] = JsonHelper.Serialize(petGetList);
			sendData["JewelGetList"] = JsonHelper.Serialize(jewelGetList);
			sendData["JewelUseList"] = JsonHelper.Serialize(jewelUseList);
			sendData["GameCountData"] = JsonHelper.Serialize(gcData);
			// The reply comes back to HandlerServerEvent as revivalHeroNew.
			MonoSingleton<ServerManager>.Instance.Send("revivalHeroNew", sendData, "revivalHeroNew");
		}
		#endregion

		public void Save()
		{
			// Same UpgradeSaveData shape as both requests and both loaders; with OnReborn set,
			// RebornGenius must be non-null.
			UpgradeSaveData data = new UpgradeSaveData();
			data.currentLevel = currentLevel;
			data.OnReborn = OnReborn;
			if (OnReborn)
			{
				data.cSData = RebornGenius.GetSaveData();
			}
			else
			{
				data.cSData = new CommonRewardSaveData();
			}
			// Written to the hero's local save under _Upgrade, then handed to ServerDataManager.
			LocalSaveDataManager.Instance.SaveHeroData("_Upgrade", data);
			Singleton<ServerDataManager>.Instance.SaveUpgradeData(data);
		}

		[SingletonData("LoadData")]
		public void Load()
		{
			UpgradeSaveData data = LocalSaveDataManager.Instance.LoadHeroData<UpgradeSaveData>("_Upgrade");
			currentLevel = data.currentLevel;
			OnReborn = data.OnReborn;
			// RebornGenius is rebuilt only when OnReborn is set; otherwise the previous object
			// stays in place.
			if (OnReborn)
			{
				RebornGenius = new CommonRewardData(data.cSData);
			}
		}

		public void LoadFromServer(JsonData data)
		{
			JsonData upgradeData = data["upgradeData"];
			// The serialized UpgradeSaveData arrives as a string under upgradeData, then
			// UpgradeData.
			UpgradeSaveData tempData = JsonHelper.Deserialize<UpgradeSaveData>(upgradeData["UpgradeData"].ToString());
			currentLevel = tempData.currentLevel;
			OnReborn = tempData.OnReborn;
			if (OnReborn)
			{
				RebornGenius = new CommonRewardData(tempData.cSData);
			}
		}
	}
}
