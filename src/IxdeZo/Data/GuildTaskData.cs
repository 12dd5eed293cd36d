/*
 * Guild task table row serialized as JSON; being JsonOptIn, only JsonMember fields take part, and
 * GuildTaskInfo converts each row into a runtime task.
 */
namespace IxdeZo.Data
{
	using System;
	using CodeStage.AntiCheat.ObscuredTypes;
	using Pathfinding.Serialization.JsonFx;

	[Serializable, JsonOptIn]
	public class GuildTaskData
	{
		[JsonMember]
		public int ID;
		[JsonMember]
		public string Name;
		[JsonMember]
		public string LocalNameTag;
		[JsonMember]
		public string LocalDesTag;
		[JsonMember]
		public int Level;
		[JsonMember]
		public string Des;
		[JsonMember]
		public int TargetValue;
		/// <summary>
		/// Must be a CommonRewardType name, as GuildTaskInfo feeds it to Enum.Parse; RewardType2,
		/// TaskTypeKey and TheDataGetType likewise need names from their enums.
		/// </summary>
		[JsonMember]
		public string RewardType1;
		[JsonMember]
		public int RewardId1;
		[JsonMember]
		public int RewardNum1;
		[JsonMember]
		public string RewardType2;
		[JsonMember]
		public int RewardId2;
		[JsonMember]
		public int RewardNum2;
		[JsonMember]
		public int Weight;
		[JsonMember]
		public string TaskJumpKey;
		[JsonMember]
		public string TaskTypeKey;
		[JsonMember]
		public string DataString;
		[JsonMember]
		public int Para2;
		[JsonMember]
		public string TheDataGetType;
	}
}
