/*
 * A serializable set of daily counters, with no logic. It holds remaining rush, pvp and
 * friend-coin uses, purchase counts, and store and pet refresh counts, all as plain ints.
 */
using System;

namespace IxdeZo.Data
{
	[Serializable]
	public class DailyCommonSaveData
	{
		public int LeftStageRushTime;
		public int LeftDungeonStageRushTime;
		public int StageRushBuyTime_Num;
		public int DungeonStageRushBuyTime_Num;
		public int PvpBuyTimes_Num;
		public int LeftPvpRushTime;
		public int BlackStoreTimes_Num;
		public int BuildTime_Num;
		public int FastFightTime_Num;
		public int PurchaseGoldTime_Num;
		public int RefreshPetTime_num;
		public int PetDrawingOnceTimes;
		public int GuildTaskRefreshTimes;
		public int GuildStoreRefreshTime;
		public int DressStoreRefreshTime;
		public int WorldStoreRefreshTime;
		public int BattleStoreRefreshTime;
		public int LeftFriCoinSendTime;
		public int LeftFriCoinReceiveTime;
	}
}
