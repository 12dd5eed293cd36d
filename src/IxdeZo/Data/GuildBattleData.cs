/*
 * Holds guild battle data. Serializable config rows for rank, result, score, attend and encourage
 * rewards sit beside runtime Info classes, and some Info classes copy their values from a config
 * row in their constructors. GuardPlayerInfo builds one guard from a server JSON member record.
 * BuildingDetailInfo groups those guards per building and works out whether the building is
 * destroyed from their IsDefeated flags. MapInfo holds ten building slots in two sets of five, and
 * the brief, report and log classes carry battle results for display.
 */
using System;
using System.Collections.Generic;
using LitJson;
using CodeStage.AntiCheat.ObscuredTypes;

namespace IxdeZo.Data
{
	public class GuardPlayerInfo : PvpSimpleInfo
	{
		public bool IsDefeated;

		/// <summary>
		/// Each value is read as text and then parsed. A value that int.Parse, bool.Parse or
		/// Enum.Parse rejects throws, so one bad field stops the whole guard from being built. The
		/// JSON key "Power" fills FightPower.
		/// </summary>
		public GuardPlayerInfo(JsonData eachmemberdata) : base()
		{
			HeroUUID = eachmemberdata["HeroUUID"].ToString();
			FightPower = int.Parse(eachmemberdata["Power"].ToString());
			UserHeroName = eachmemberdata["Name"].ToString();
			// Enum.Parse accepts a member name or a numeric string and is case-sensitive here.
			HeroType = (HeroType)Enum.Parse(typeof(HeroType), eachmemberdata["HeroType"].ToString());
			CurLevel = int.Parse(eachmemberdata["CurLevel"].ToString());
			CardType = int.Parse(eachmemberdata["CardType"].ToString());
			Privilege = int.Parse(eachmemberdata["Privilege"].ToString());
			upgradeLevel = int.Parse(eachmemberdata["UpgradeLevel"].ToString());
			// bool.Parse accepts only "true" or "false", in any letter case.
			IsDefeated = bool.Parse(eachmemberdata["IsDefeated"].ToString());
		}
	}

	public class GuildBattleEncourageInfo
	{
		public int CurEncourageTime;
		public int CurCost;
		public float BonusValue;
		/// <summary>
		/// Copies the three values once, so later changes to the config row are not seen by this
		/// object.
		/// </summary>
		public GuildBattleEncourageInfo(GuildBattleEncourageData data)
		{
			CurEncourageTime = data.CurEncourageTime;
			CurCost = data.CurCost;
			BonusValue = data.BonusValue;
		}
	}

	public class BuildingDetailInfo
	{
		public BuildingTypeEnum BuildingType;
		public int BuildingID;
		public List<GuardPlayerInfo> GuardInfoList;
		/// <summary>
		/// The caller's list is stored by reference, so guards added to it later also count toward
		/// IsBuildDestroyed. A null list makes IsBuildDestroyed throw.
		/// </summary>
		public BuildingDetailInfo(BuildingTypeEnum type, int ID, List<GuardPlayerInfo> GuardCountList)
		{
			BuildingType = type;
			BuildingID = ID;
			GuardInfoList = new List<GuardPlayerInfo>();
			GuardInfoList = GuardCountList;
		}
		/// <summary>
		/// Starts with an empty guard list, so IsBuildDestroyed reports true until guards are
		/// added.
		/// </summary>
		public BuildingDetailInfo(BuildingTypeEnum type, int ID, int GuardCount)
		{
			BuildingType = type;
			BuildingID = ID;
			GuardInfoList = new List<GuardPlayerInfo>();
		}
		/// <summary>
		/// True when there are no guards or every guard is defeated. For example, [defeated, alive]
		/// gives false and [defeated, defeated] gives true. The loop does not stop early, so it
		/// visits every guard.
		/// </summary>
		public bool IsBuildDestroyed
		{
			get
			{
				if (GuardInfoList.Count == 0) return true;
				bool destroyed = true;
				foreach (var item in GuardInfoList)
				{
					if (!item.IsDefeated)
						destroyed = false;
				}
				return destroyed;
			}
		}
	}

	public class GuildBattleSaveData
	{
		/// <summary>
		/// Starts at zero for a fresh save.
		/// </summary>
		public int MySoulCoinNumber = 0;

		public List<RewardSaveData> ScorePrizeRecordList = new List<RewardSaveData>();
	}

	[System.Serializable]
	public class GuildBattleRankRewardData
	{
		public int ID;
		public string Rank;
		public string RewardType1;
		public int RewardNum1;
		public int RewardID1;
		public string RewardType2;
		public int RewardNum2;
		public int RewardID2;
	}

	[System.Serializable]
	public class GuildBattleResultRewardData
	{
		public int RewardID;
		public int Result;
		public string PrizeType1;
		public int PrizeValue1;
		public int PrizeID1;
		public string PrizeType2;
		public int PrizeValue2;
		public int PrizeID2;
	}

	public class GuildBattleResultRewardInfo
	{
		public int RewardID;
		public BattleResultEnum Result;
		public string PrizeType1;
		public int PrizeValue1;
		public int PrizeID1;
		public string PrizeType2;
		public int PrizeValue2;
		public int PrizeID2;
		/// <summary>
		/// Every field except Result is copied straight from the config row. Result is turned from
		/// a number into the enum.
		/// </summary>
		public GuildBattleResultRewardInfo(GuildBattleResultRewardData data)
		{
			RewardID = data.RewardID;
			// Result 0 becomes Win and 1 becomes Draw. Any other value, such as 2 or -1, becomes
			// Lose.
			if (data.Result == 0)
				Result = BattleResultEnum.Win;
			else if (data.Result == 1)
				Result = BattleResultEnum.Draw;
			else
				Result = BattleResultEnum.Lose;
			PrizeType1 = data.PrizeType1;
			PrizeValue1 = data.PrizeValue1;
			PrizeID1 = data.PrizeID1;
			PrizeType2 = data.PrizeType2;
			PrizeValue2 = data.PrizeValue2;
			PrizeID2 = data.PrizeID2;
		}
	}

	[System.Serializable]
	public class GuildBattleEncourageData
	{
		public int CurEncourageTime;
		public int CurCost;
		public float BonusValue;
	}

	[System.Serializable]
	public class GuildBattleScoreRewardData
	{
		public int RewardID;
		public int GetScore;
		public string PrizeType1;
		public int PrizeValue1;
		public int PrizeID1;
		public string PrizeType2;
		public int PrizeValue2;
		public int PrizeID2;
	}

	[System.Serializable]
	public class GuildBattleAttendRewardData
	{
		public int RewardID;
		public string PrizeType1;
		public int PrizeValue1;
		public int PrizeID1;
		public string PrizeType2;
		public int PrizeValue2;
		public int PrizeID2;
	}

	public class MapInfo
	{
		/// <summary>
		/// All ten slots start null, so each one must be set before anything reads it.
		/// </summary>
		public BuildingDetailInfo OCampInfo;
		public BuildingDetailInfo OWatchTowerInfo;
		public BuildingDetailInfo OBarrackInfo;
		public BuildingDetailInfo OSmithyInfo;
		public BuildingDetailInfo OCastleInfo;

		public BuildingDetailInfo ECampInfo;
		public BuildingDetailInfo EWatchTowerInfo;
		public BuildingDetailInfo EBarrackInfo;
		public BuildingDetailInfo ESmithyInfo;
		public BuildingDetailInfo ECastleInfo;
	}

	public class BattleBrief
	{
		public int EnemyGuildIconID;
		public int OurGuildIconID;
		public string EnemyGuildName;
		public int EnemyDistrict;
		public string OurGuildName;
		public int OurDistrict;
		public int EnemyGuardRemain;
		public int OurGuardRemain;
		public int EnemyScore;
		public int OurScore;
	}

	public class GuildBattleLastReportInfo
	{
		public BattleBrief LastBattleBrief;
		public int MyGuildMMRDelta;
		public string BestName;
		public int BestScore;
		public string EncName;
		public int EncCost;
		public BattleResultEnum Result;

		/// <summary>
		/// The brief is created here, so LastBattleBrief is not null right after construction. The
		/// other fields keep their defaults, such as 0 and null.
		/// </summary>
		public GuildBattleLastReportInfo()
		{
			LastBattleBrief = new BattleBrief();
		}
	}

	public class GuildBattleAttendRewardInfo
	{
		public int RewardID;
		public string PrizeType1;
		public int PrizeValue1;
		public int PrizeID1;
		public string PrizeType2;
		public int PrizeValue2;
		public int PrizeID2;
		public GuildBattleAttendRewardInfo(GuildBattleAttendRewardData data)
		{
			RewardID = data.RewardID;
			PrizeType1 = data.PrizeType1;
			PrizeValue1 = data.PrizeValue1;
			PrizeID1 = data.PrizeID1;
			PrizeType2 = data.PrizeType2;
			PrizeValue2 = data.PrizeValue2;
			PrizeID2 = data.PrizeID2;
		}
	}

	public class GuildBattleLastReportLog
	{
		public string OurName;
		public string EnemyName;
		public bool IsOurAttack;
		public bool IsOurSuccess;
		public int GetScore;
		/// <summary>
		/// Left unset, this stays at DateTime.MinValue, the default for the struct.
		/// </summary>
		public DateTime FightTime;
	}

	public class EncourageLog
	{
		public string PlayerName;
        public int DiamondCost;
        public bool IsHPEncourage;
	}
}
