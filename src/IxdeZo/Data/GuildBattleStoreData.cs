using System;

namespace IxdeZo.Data
{
	/// <summary>
	/// 敢死队商店数据
	/// </summary>
	[Serializable]
	public class GuildBattleStoreData
	{
		/// <summary>
		/// ID
		/// </summary>
		public int ID;

		/// <summary>
		/// 奖励类型
		/// </summary>
		public string RewardType;

		/// <summary>
		/// 奖励ID
		/// </summary>
		public int RewardID;

		/// <summary>
		/// 数值:物品数量|装备品质|宝石等级
		/// </summary>
		public int Value;

		/// <summary>
		/// 价格(0为免费)
		/// </summary>
		public int Price;

		/// <summary>
		/// 最大购买次数
		/// </summary>
		public int MaxPurchaseTimes;
	}
}
