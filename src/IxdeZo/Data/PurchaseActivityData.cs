/*
 * Plain rows for the seven-day diamond offers: the table row, of which several may share an ID,
 * and its saved received flag.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using System;

namespace IxdeZo.Data
{
	[Serializable]
	public class SevenDayActivity
	{
		public int ID;

		public string ActivityName;

		public string LocalDesTag;

		public int Price;

		public string RewardType;

		public int RewardID;

		public int RewardNum;

		public string NeedType;

		public int NeededNum;
	}

	public class SevenDayActivitySaveData
	{
		public int ID;

		public bool IsReceived;
	}

}
