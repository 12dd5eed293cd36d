/*
 * Runs the seven-day task event for new accounts and also holds the table of seven-day diamond
 * offers. Task rows from the local table become HappySevenActivityInfo objects. Save writes each
 * task's received flag, together with the manager's open day and two close flags, to local storage
 * and to the server. Load and LoadFromServer read them back. When server data arrives, the account
 * creation time sets RegisterTime, and from it the current event day and the claim window are
 * worked out on a 05:00 day boundary. Once the tasks close, the count of received tasks becomes
 * one bulk reward, granted locally by GetAllReward or requested from the server.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using LitJson;
using Org.BouncyCastle.Utilities.Collections;
using XLua;
using System;
using System.Collections;
using System.Collections.Generic;

namespace IxdeZo.Data
{
	/// <summary>
	/// One row of the local seven-day task table. The constructor of HappySevenActivityInfo parses
	/// TaskTypeKey, DataGetType and the three RewardType strings with Enum.Parse, so each must be a
	/// member name of its enum or construction throws.
	/// </summary>
	[Serializable]
	public class HappySevenData
	{
		public int Id;

		public string TaskName;

		public string TaskDescribe;

		public string LocalNameTag;

		public string LocalDesTag;

		/// <summary>
		/// Event day the task belongs to; tasks with day 7 use a different completion rule in
		/// HappySevenActivityInfo.IsCompleted.
		/// </summary>
		public int OpenDay;

		public string RewardType1;

		public int RewardId1;

		public int RewardNum1;

		public string RewardType2;

		public int RewardId2;

		public int RewardNum2;

		public string RewardType3;

		public int RewardId3;

		public int RewardNum3;

		public int TargetValue;

		public string TaskTypeKey;

		public int Para2;

		public string DataString;

		public string DataGetType;
	}

	/// <summary>
	/// Per-task persisted state: only the id and whether the task's reward was taken.
	/// </summary>
	public class HappySevenSaveData
	{
		public int Id;

		public bool IsReceived;
	}

	public class HappySevenActivityInfo : BaseTaskInfo
	{
		public int OpenDay;

		public override string TaskSource
		{
			get
			{
				return LocalizationHelper.FormatString("LOCAL_TEXT_CS_687");
			}
		}

		public override bool IsCompleted
		{
			get
			{
				// Day 7 tasks count as done when progress is positive and no more than the target.
				// With TargetValue 10, values 1 to 10 complete and 0 or 11 do not. Every other day
				// uses the base rule.
				if (OpenDay == 7)
				{
					return CurrentValue <= TargetValue && CurrentValue > 0;
				}
				return base.IsCompleted;
			}
		}

		public HappySevenActivityInfo(HappySevenData data)
		{
			base.ID = data.Id;
			TaskName = data.TaskName;
			TaskDescribe = data.TaskDescribe;
			TaskNameTag = data.LocalNameTag;
			TaskDesTag = data.LocalDesTag;
			OpenDay = data.OpenDay;
			TargetValue = data.TargetValue;
			Para2 = data.Para2;
			GetdataKeystring(data.DataString);
			TaskTypeKey = (TaskType)Enum.Parse(typeof(TaskType), data.TaskTypeKey);
			TheDataGetType = (DataGetType)Enum.Parse(typeof(DataGetType), data.DataGetType);
			// Each task always ends up with exactly three rewards, one per slot, in slot order,
			// because the list is cleared before the three adds.
			CommonRewardData reward1 = RewardHelper.GetCommonReward((CommonRewardType)Enum.Parse(typeof(CommonRewardType), data.RewardType1), data.RewardId1, data.RewardNum1);
			CommonRewardData reward2 = RewardHelper.GetCommonReward((CommonRewardType)Enum.Parse(typeof(CommonRewardType), data.RewardType2), data.RewardId2, data.RewardNum2);
			CommonRewardData reward3 = RewardHelper.GetCommonReward((CommonRewardType)Enum.Parse(typeof(CommonRewardType), data.RewardType3), data.RewardId3, data.RewardNum3);
			if (RewardList == null)
			{
				RewardList = new List<CommonRewardData>();
			}
			RewardList.Clear();
			RewardList.Add(reward1);
			RewardList.Add(reward2);
			RewardList.Add(reward3);
		}

		/// <summary>
		/// Both arguments are ignored: TaskDataHelper recomputes the progress, and a task that is
		/// now completed sets the task manager's NewFinishTask flag.
		/// </summary>
		public override void GetData(object value, string key)
		{
			TaskDataHelper.SetRefreshTaskValue(this);
			if (IsCompleted)
			{
				Singleton<EDTaskManager>.Instance.NewFinishTask = true;
			}
		}

		public override void FinishTask()
		{
			base.FinishTask();
		}

		/// <summary>
		/// Snapshot used by Save; RefreshData restores it by writing isReceived.
		/// </summary>
		public HappySevenSaveData GetSaveData()
		{
			return new HappySevenSaveData
			{
				Id = base.ID,
				IsReceived = IsReceived
			};
		}

		public void RefreshData(HappySevenSaveData data)
		{
			isReceived = data.IsReceived;
		}
	}

	/// <summary>
	/// Event-wide state persisted alongside the per-task list.
	/// </summary>
	public class HappySevenDaySaveData
	{
		public int OpenDay;

		public bool IsActivityClose;

		public bool IsSevenDayClose;
	}

	[LuaCallCSharp(GenFlag.No)]
	[Hotfix(HotfixFlag.Stateless)]
	public class HappySevenDayManager : Singleton<HappySevenDayManager>
	{
		/// <summary>
		/// Current event day, 1 on the registration day. RefreshHappySeven recomputes it, and Load
		/// and LoadFromServer restore it.
		/// </summary>
		public ObscuredInt OpenDay;

		/// <summary>
		/// Item id of the bulk reward, used both in the server request and in the local GeniusFrag
		/// grant.
		/// </summary>
		public ObscuredInt HappySevenRewardID = 6;

		/// <summary>
		/// Set once OpenDay passes 8; GetAllReward only allows the bulk claim after this is set.
		/// </summary>
		public bool IsActivityClose;

		/// <summary>
		/// Set once the bulk reward is claimed or the claim window has passed; after that no
		/// further claim or server request is made.
		/// </summary>
		public bool IsSevenDayClose;

		/// <summary>
		/// Union of the data keys of all tasks; keys shared by several tasks appear once.
		/// </summary>
		public HashSet HappySevenKeys = new HashSet();

		public List<HappySevenActivityInfo> AllHappySevenActivityInfo = new List<HappySevenActivityInfo>();

		public Dictionary<int, SevenDayDiamondActivityInfo> AllSevenDayDic = new Dictionary<int, SevenDayDiamondActivityInfo>();

		public DateTime RegisterTime { get; set; }

		/// <summary>
		/// Start of the bulk claim window, at 05:00. Registering before 05:00 counts as the
		/// previous event day, so the window starts 7 days later; otherwise 8. Registering at 10:00
		/// on day D gives D+8 at 05:00, the moment OpenDay becomes 9.
		/// </summary>
		public DateTime ReceiveTime
		{
			get
			{
				DateTime registerTime = RegisterTime;
				DateTime dateTime = new DateTime(registerTime.Year, registerTime.Month, registerTime.Day, 5, 0, 0);
				DateTime receiveDay;
				if (RegisterTime < dateTime)
				{
					receiveDay = RegisterTime.AddDays(7.0);
				}
				else
				{
					receiveDay = RegisterTime.AddDays(8.0);
				}
				return new DateTime(receiveDay.Year, receiveDay.Month, receiveDay.Day, 5, 0, 0);
			}
		}

		public DateTime EndReceiveTime
		{
			get
			{
				return ReceiveTime.AddDays(2.0);
			}
		}

		public ObscuredInt TaskReceiveNum
		{
			get
			{
				return AllHappySevenActivityInfo.FindAll((HappySevenActivityInfo t) => t.IsReceived).Count;
			}
		}

		[SingletonData("InitEventListener")]
		public override void InitEventListener()
		{
			Singleton<AccountManager>.Instance.ServerDataEvent += HandleTimeRelateEvent;
		}

		/// <summary>
		/// Updates RegisterTime only when createdTime is present. Setting IsSevenDayClose here
		/// before RefreshHappySeven stops that method's own day-over-10 check from sending a second
		/// reward request.
		/// </summary>
		private void HandleTimeRelateEvent(JsonData data)
		{
			if (((IDictionary)data).Contains("createdTime"))
			{
				DateTime registerTime = DateTime.Parse(data["createdTime"].ToString());
				RegisterTime = registerTime;
			}
			if (MonoSingleton<ServerManager>.Instance.CurrentServerTime > EndReceiveTime)
			{
				if (!IsSevenDayClose && TaskReceiveNum > 0)
				{
					AskServerForReward();
				}
				IsSevenDayClose = true;
			}
			RefreshHappySeven();
			// The tasks read their progress from the hero that has just come in.
			RefreshData();
		}

		/// <summary>
		/// Event days roll over at 05:00. The anchor, held in the reused currentServerTime
		/// variable, is 04:59:59 on the registration day, or on the day before when registration
		/// was before 05:00. OpenDay is the whole days since the anchor, plus one. Registering at
		/// 03:00 on D gives anchor D-1 04:59:59, so OpenDay is 1 at D 03:00 and 2 at D 05:00.
		/// </summary>
		public void RefreshHappySeven()
		{
			DateTime currentServerTime = MonoSingleton<ServerManager>.Instance.CurrentServerTime;
			DateTime registerTime = RegisterTime;
			DateTime dateTime = new DateTime(registerTime.Year, registerTime.Month, registerTime.Day, 5, 0, 0);
			if (RegisterTime < dateTime)
			{
				registerTime = RegisterTime;
				currentServerTime = registerTime.AddDays(-1.0);
				currentServerTime = new DateTime(currentServerTime.Year, currentServerTime.Month, currentServerTime.Day, 4, 59, 59);
			}
			else
			{
				registerTime = RegisterTime;
				int year = registerTime.Year;
				registerTime = RegisterTime;
				int month = registerTime.Month;
				registerTime = RegisterTime;
				currentServerTime = new DateTime(year, month, registerTime.Day, 4, 59, 59);
			}
			TimeSpan timeSpan = MonoSingleton<ServerManager>.Instance.CurrentServerTime - currentServerTime;
			OpenDay = timeSpan.Days + 1;
			// Day 9 onward closes the tasks. Past day 10 the claim window is over, so if any task
			// was received a server reward request is sent once before closing.
			if (OpenDay > 8)
			{
				IsActivityClose = true;
			}
			if (OpenDay > 10 && !IsSevenDayClose)
			{
				if (TaskReceiveNum > 0)
				{
					AskServerForReward();
				}
				IsSevenDayClose = true;
			}
			// Persists the new day and flags on every refresh.
			Save();
		}

		/// <summary>
		/// Num is the received-task count and Id is the bulk reward item.
		/// </summary>
		public void AskServerForReward()
		{
			JsonData jsonData = new JsonData();
			jsonData["Id"] = (int)HappySevenRewardID;
			jsonData["Num"] = (int)TaskReceiveNum;
			jsonData["HeroUUID"] = User.Me.CurHero.HeroUUID;
			MonoSingleton<ServerManager>.Instance.Send("happySevenReward", jsonData);
		}

		[SingletonData("NewHeroData")]
		public override void InitNewHeroData()
		{
			// A fresh hero starts with no registration time, both flags open, and tasks rebuilt
			// from the table, so no received state carries over.
			RegisterTime = DateTime.MinValue;
			IsActivityClose = false;
			IsSevenDayClose = false;
			AllHappySevenActivityInfo.Clear();
			foreach (HappySevenData happySevenDatum in MonoSingleton<LocalData>.Instance.HappySevenData)
			{
				AllHappySevenActivityInfo.Add(new HappySevenActivityInfo(happySevenDatum));
			}
		}

		[SingletonData("Init", new string[] { "IxdeZo.Data.ItemManager.InitLocalData", "IxdeZo.Data.EquipManager.InitLocalData", "IxdeZo.Data.GeniusManager.InitLocalData", "IxdeZo.Data.JewelManager.InitLocalData", "IxdeZo.Data.PetManager.InitLocalData", "IxdeZo.Data.FashionManager.InitLocalData" })]
		public override void InitLocalData()
		{
			AllHappySevenActivityInfo.Clear();
			AllSevenDayDic.Clear();
			foreach (HappySevenData happySevenDatum in MonoSingleton<LocalData>.Instance.HappySevenData)
			{
				AllHappySevenActivityInfo.Add(new HappySevenActivityInfo(happySevenDatum));
			}
			// Gathers every task's data keys into HappySevenKeys.
			foreach (HappySevenActivityInfo activity in AllHappySevenActivityInfo)
			{
				for (int i = 0; i < activity.dataKeyArray.Count; i++)
				{
					HappySevenKeys.Add(activity.dataKeyArray[i]);
				}
			}
			// Rows of the diamond offer table may share an ID; AddDataToDic merges them.
			MonoSingleton<LocalData>.Instance.SevenDayDiamondActivityList.ForEach(delegate(SevenDayActivity t)
			{
				AddDataToDic(t);
			});
		}

		public void RefreshData()
		{
			foreach (HappySevenActivityInfo activity in AllHappySevenActivityInfo)
			{
				activity.GetData(null, string.Empty);
			}
		}

		/// <summary>
		/// Claims one task, saves, then raises ReceiveSevenDay so listeners can update.
		/// </summary>
		public void ReceiveTask(BaseTaskInfo task)
		{
			task.FinishTask();
			Save();
			Singleton<MessageManager>.Instance.CastEvent("Data", "ReceiveSevenDay");
		}

		public void GetAllReward()
		{
			// The bulk claim works only after the tasks close and before it is claimed or expires.
			// With 5 received tasks the player gets 5 GeniusFrag of item HappySevenRewardID. With
			// none a message is shown, but the claim is closed either way.
			if (!IsSevenDayClose && IsActivityClose)
			{
				if (TaskReceiveNum > 0)
				{
					CommonRewardData commonRewardData = new CommonRewardData(CommonRewardType.GeniusFrag, HappySevenRewardID, TaskReceiveNum);
					RewardHelper.GetReward(commonRewardData, RewardSourceType.Activity);
					RewardHelper.RewardFigureOut(IxviVexDataLog.ChangeType.HappySevenReward, commonRewardData);
					RewardHelper.ShowCommonRewardPopup(commonRewardData);
				}
				else
				{
					MessageHelper.ShowShortMessage(LocalizationHelper.FormatString("LOCAL_TEXT_CS_270"));
				}
				IsSevenDayClose = true;
				Singleton<MessageManager>.Instance.CastEvent("Data", "ReceiveSevenDay");
				Save();
			}
			else
			{
				MessageHelper.ShowShortMessage(LocalizationHelper.FormatString("LOCAL_TEXT_CS_271"));
			}
		}

		/// <summary>
		/// Writes event state and the task list locally under two keys and passes both to
		/// ServerDataManager.
		/// </summary>
		public void Save()
		{
			List<HappySevenSaveData> HappySaveDataList = new List<HappySevenSaveData>();
			AllHappySevenActivityInfo.ForEach(delegate(HappySevenActivityInfo task)
			{
				HappySaveDataList.Add(task.GetSaveData());
			});
			HappySevenDaySaveData happySevenDaySaveData = new HappySevenDaySaveData();
			happySevenDaySaveData.OpenDay = OpenDay;
			happySevenDaySaveData.IsActivityClose = IsActivityClose;
			happySevenDaySaveData.IsSevenDayClose = IsSevenDayClose;
			LocalSaveDataManager.Instance.SaveHeroData("_CommonHappyData", happySevenDaySaveData);
			LocalSaveDataManager.Instance.SaveHeroData("_HappySevenData", HappySaveDataList);
			Singleton<ServerDataManager>.Instance.SaveHappySevenDayData(happySevenDaySaveData, HappySaveDataList);
		}

		[SingletonData("LoadData")]
		public void Load()
		{
			// Each saved entry is matched to the task with the same id, so the task list must
			// already be built by InitLocalData or InitNewHeroData.
			List<HappySevenSaveData> taskSaveList = LocalSaveDataManager.Instance.LoadHeroDataList<HappySevenSaveData>("_HappySevenData");
			if (taskSaveList != null)
			{
				foreach (HappySevenSaveData item in taskSaveList)
				{
					AllHappySevenActivityInfo.Find((HappySevenActivityInfo t) => t.ID == item.Id).RefreshData(item);
				}
			}
			// When no event state is stored, the current values stay as they are.
			HappySevenDaySaveData happySevenDaySaveData = LocalSaveDataManager.Instance.LoadHeroData<HappySevenDaySaveData>("_CommonHappyData");
			if (happySevenDaySaveData != null)
			{
				OpenDay = happySevenDaySaveData.OpenDay;
				IsActivityClose = happySevenDaySaveData.IsActivityClose;
				IsSevenDayClose = happySevenDaySaveData.IsSevenDayClose;
			}
		}

		/// <summary>
		/// Same local-plus-server save as Save, for the diamond offers.
		/// </summary>
		public void SaveSevenDayData()
		{
			List<SevenDayActivitySaveData> list = new List<SevenDayActivitySaveData>();
			foreach (KeyValuePair<int, SevenDayDiamondActivityInfo> item in AllSevenDayDic)
			{
				list.Add(item.Value.GetSaveData());
			}
			LocalSaveDataManager.Instance.SaveHeroData("_PurchaseSevenDaily", list);
			Singleton<ServerDataManager>.Instance.SaveSevenDayDiamondData(list);
		}

		[SingletonData("LoadData")]
		public void LoadSevenDayData()
		{
			List<SevenDayActivitySaveData> list = LocalSaveDataManager.Instance.LoadHeroDataList<SevenDayActivitySaveData>("_PurchaseSevenDaily");
			if (list != null)
			{
				list.ForEach(delegate(SevenDayActivitySaveData t)
				{
					// Saved entries index AllSevenDayDic directly, so the offer table must already
					// be loaded into it.
					AllSevenDayDic[t.ID].RefreshSaveData(t);
				});
			}
		}

		public void LoadSevenDayDataFromSever(JsonData data)
		{
			// The offer list sits in the PurchaseSevenDaily field of the purchaseSevenDaily
			// object; a null object skips loading.
			JsonData jsonData = data["purchaseSevenDaily"];
			if (jsonData != null)
			{
				List<SevenDayActivitySaveData> list = JsonHelper.JsonToClasses<SevenDayActivitySaveData>(jsonData["PurchaseSevenDaily"].ToString());
				list.ForEach(delegate(SevenDayActivitySaveData t)
				{
					AllSevenDayDic[t.ID].RefreshSaveData(t);
				});
			}
		}

		/// <summary>
		/// Server counterpart of Load. Unlike Load it has no null checks, and it applies the event
		/// state before the task flags.
		/// </summary>
		public void LoadFromServer(JsonData data)
		{
			JsonData happySevenData = data["happySevenData"];
			HappySevenDaySaveData happySevenDaySaveData = JsonHelper.Deserialize<HappySevenDaySaveData>(happySevenData["CommonHappyData"].ToString());
			OpenDay = happySevenDaySaveData.OpenDay;
			IsActivityClose = happySevenDaySaveData.IsActivityClose;
			IsSevenDayClose = happySevenDaySaveData.IsSevenDayClose;
			List<HappySevenSaveData> taskSaveList = JsonHelper.JsonToClasses<HappySevenSaveData>(happySevenData["HappySevenData"].ToString());
			foreach (HappySevenSaveData item in taskSaveList)
			{
				AllHappySevenActivityInfo.Find((HappySevenActivityInfo t) => t.ID == item.Id).RefreshData(item);
			}
		}

		/// <summary>
		/// The first row with an ID creates the offer. Later rows with the same ID only append
		/// their reward, so an offer ends up with one reward per table row.
		/// </summary>
		private void AddDataToDic(SevenDayActivity data)
		{
			if (AllSevenDayDic.ContainsKey(data.ID))
			{
				AllSevenDayDic[data.ID].RewardList.Add(new CommonRewardData((CommonRewardType)Enum.Parse(typeof(CommonRewardType), data.RewardType), data.RewardID, data.RewardNum));
			}
			else
			{
				AllSevenDayDic.Add(data.ID, new SevenDayDiamondActivityInfo(data));
			}
		}
	}
}
