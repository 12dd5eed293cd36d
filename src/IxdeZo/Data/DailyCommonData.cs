/*
 * Holds daily counters for rushes, pvp, guild tasks and friend coins as serializable ints.
 */
using System;

namespace IxdeZo.Data
{
	[Serializable]
	public class DailyCommonData
	{
		public int LeftStageRushTime;
		public int LeftDungeonStageRushTime;
		public int PvpTime;
		public int GuildTaskTimes;
		public int FriCoinSendTime;
		public int FriCoinReceiveTime;
	}
}
