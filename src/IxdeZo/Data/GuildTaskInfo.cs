/*
 * Runtime guild task built from a GuildTaskData row, with its enum keys parsed and two rewards
 * created. GetData hands progress to GuildTaskManager and then raises a SetGuildTaskValue event
 * whenever the task is completed. Persistence keeps only the task ID, while a separate class holds
 * shared guild counters.
 */
namespace IxdeZo.Data
{
	using System;
	using System.Collections.Generic;
	using Pathfinding.Serialization.JsonFx;
	using CodeStage.AntiCheat.ObscuredTypes;

	public class GuildTaskInfo : BaseTaskInfo
	{
		public GuildTaskInfo (GuildTaskData data)
		{
			this.ID = data.ID;
			this.TaskName = data.Name;
			this.TaskNameTag = data.LocalNameTag;
			this.TaskDesTag = data.LocalDesTag;
			this.Level = data.Level;
			this.TargetValue = data.TargetValue;
			this.TaskDescribe = data.Des;
			this.RewardList = new List<CommonRewardData> ();
			// Enum.Parse throws if the key is not a CommonRewardType name; both reward slots are
			// always added, so RewardList holds exactly two entries.
			this.RewardList.Add (RewardHelper.GetCommonReward ((CommonRewardType)Enum.Parse (typeof(CommonRewardType), data.RewardType1), data.RewardId1, data.RewardNum1));
			this.RewardList.Add (RewardHelper.GetCommonReward ((CommonRewardType)Enum.Parse (typeof(CommonRewardType), data.RewardType2), data.RewardId2, data.RewardNum2));
			this.Weight = data.Weight;
			this.TaskJumpKey = data.TaskJumpKey;
			this.TheTaskType = (GuildTaskType)Enum.Parse (typeof(GuildTaskType), data.TaskTypeKey);
			this.Para2 = data.Para2;
			this.TheDataGetType = (DataGetType)Enum.Parse (typeof(DataGetType), data.TheDataGetType);
			this.GetdataKeystring (data.DataString);
		}

		public int Level {
			get;
			set;
		}

		public int Weight {
			get;
			set;
		}

		public string TaskJumpKey {
			get;
			set;
		}

		public GuildTaskType TheTaskType {
			get;
			set;
		}

		/// <summary>
		/// The value and key arguments are not read here; the completion check runs after the
		/// manager call.
		/// </summary>
		public override void GetData (object value, string key)
		{
			GuildTaskManager.Instance.GetTaskData (this);

			if (this.IsCompleted) {
				MessageManager.Instance.CastEvent ("Data", "SetGuildTaskValue");
			}
		}

		public override string TaskSource {
			get {
				return LocalizationHelper.FormatString ("LOCAL_TEXT_CS_611");
			}
		}

		/// <summary>
		/// MemberwiseClone is shallow, so the copy shares the same RewardList instance with the
		/// original.
		/// </summary>
		public GuildTaskInfo GetCopy ()
		{
			return (GuildTaskInfo)this.MemberwiseClone ();
		}

		/// <summary>
		/// Only the ID goes into the save record; no other task state is written.
		/// </summary>
		public GuildTaskSaveData GetSaveData ()
		{
			GuildTaskSaveData save = new GuildTaskSaveData ();
			save.ID = this.ID;
			return save;
		}
	}

	[JsonOptIn]
	public class GuildTaskCommonSaveData
	{
		[JsonMember]
		public int monsterKillNum = 0;
		[JsonMember]
		public int guildBossChallengeTimes = 0;
		[JsonMember]
		public int blueGeniusTimes = 0;
		[JsonMember]
		public int purpleGeniusTimes = 0;
		[JsonMember]
		public int goldGeniusTimes = 0;
		[JsonMember]
		public int fastFightTimes = 0;
		[JsonMember]
		public int meltenTimes = 0;
	}

	[JsonOptIn]
	public class GuildTaskSaveData
	{
		[JsonMember]
		public int ID;
	}
}
