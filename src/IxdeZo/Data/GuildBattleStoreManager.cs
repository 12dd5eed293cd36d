/*
 * Builds one BattleStoreItemInfo per configured store entry, keyed by ID, and buys items through a
 * server round trip: PurchaseItem checks the item, takes its price in soul coins, parks it in
 * WaitingItem and sends the request, and the server reply marks it sold and saves. Purchase counts
 * are zeroed on an account reset flag, on the daily server refresh or by RefreshStore, and every
 * change is saved both locally and to the server. Load and LoadFromServer only apply saved counts
 * to IDs already in the dictionary, so InitLocalData must run first.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using LitJson;
using XLua;
using Object = UnityEngine.Object;

namespace IxdeZo.Data
{
	public class GuildBattleStoreSaveData
	{
		public int ID;
		public int CurrentPurchaseTimes;
	}

	/// <summary>
	/// 敢死队商店数据管理器
	/// </summary>
	[LuaCallCSharp]
	[Hotfix]
	public class GuildBattleStoreManager : Singleton<GuildBattleStoreManager>
	{
		/// <summary>
		/// 敢死队商店所有商品
		/// </summary>
		public Dictionary<int , BattleStoreItemInfo> AllBattleStoreItemInfo = new Dictionary<int , BattleStoreItemInfo>();

		/// <summary>
		/// The server reply handler reads the item from this field, so it must be set before
		/// BattleStorePurchase sends the request.
		/// </summary>
		private BattleStoreItemInfo WaitingItem;

		public int BattleStoreRefreshPrice
		{
			get
			{
				// The refresh cost comes from the WorldStore diamond price table, indexed by how
				// many refreshes were already made today, and is truncated to int.
				return
					(int)Singleton<CommonData>.Instance.GetTimesDiamondPrice(PurchaseTimesType.WorldStore,
						(int)Singleton<DailyDataManager>.Instance.BattleStoreRefreshTime);
			}
		}

		public void PurchaseItem(BattleStoreItemInfo item)
		{
			if (item.IsSoldOut)
			{
				return;
			}

			// Items with a Price of 0 always pass this check; the price is taken from the soul coins.
			if (RewardHelper.IsCostAvailable(UsedItemType.SoulCoin, item.Price, LocalizationHelper.FormatString("LOCAL_TEXT_CS_342"), IxviVexDataLog.ConsumeChangeType.GuildStorePurchase))
			{
				WaitingItem = item;
				BattleStorePurchase();
			}
		}

		/// <summary>
		/// 初始化本地数据
		/// </summary>
		[SingletonData("Init", "IxdeZo.Data.ItemManager.InitLocalData", "IxdeZo.Data.EquipManager.InitLocalData", "IxdeZo.Data.GeniusManager.InitLocalData", "IxdeZo.Data.JewelManager.InitLocalData", "IxdeZo.Data.PetManager.InitLocalData")]
		public override void InitLocalData()
		{
			// Clearing first keeps a repeated init from hitting duplicate keys, since
			// Dictionary.Add throws when a key already exists.
			AllBattleStoreItemInfo.Clear();

			MonoSingleton<LocalData>.Instance.GuildBattleStoreDataList.ForEach(t => AllBattleStoreItemInfo.Add(t.ID, new BattleStoreItemInfo(t)));
		}

		[SingletonData("InitEventListener")]
		public override void InitEventListener()
		{
			Singleton<AccountManager>.Instance.ResetEvent += HandlerRefreshStore;
			MonoSingleton<ServerManager>.Instance.OnServerMessageEvent += HandleOnServerMessageEvent;
			MonoSingleton<ServerManager>.Instance.DailyCommonRefreshServer += ResetBattleStore;
		}

		private void HandleOnServerMessageEvent(string eventName , JsonData data)
		{
			if ("battleStorePurchase" == eventName)
			{
				// Only on success is the item counted as sold, a SoldBattleStoreItem event raised
				// for listeners and the new counts saved.
				if ((bool) data["isSuccess"])
				{
					WaitingItem.SoldThisItem();
					Singleton<MessageManager>.Instance.CastEvent("Data" , null , WaitingItem , "SoldBattleStoreItem");
					Save();
				}
				else
				{
					// On failure the server's error text is shown as is and the purchase counts
					// stay unchanged.
					MessageHelper.ShowShortMessage(data["error"].ToString());
				}
			}
		}

		public void BattleStorePurchase()
		{
			JsonData json = new JsonData();
			// The hero UUID and the item's type, price, value and ID are all sent, the last four
			// as strings.
			json["myUUID"] = User.Me.CurHero.HeroUUID;
			json["type"] = WaitingItem.RewardType.ToString();
			json["price"] = WaitingItem.Price.ToString();
			json["value"] = WaitingItem.Value.ToString();
			json["ID"] = WaitingItem.ID.ToString();

			MonoSingleton<ServerManager>.Instance.Send("battleStorePurchase" , json , "battleStorePurchase");
		}

		public void HandlerRefreshStore(JsonData json)
		{
			// The flag may be missing from the reset message, so its presence is checked before it
			// is read.
			if (((IDictionary) json).Contains("needRefreshCommonData"))
			{
				if ((bool) json["needRefreshCommonData"])
				{
					ResetBattleStore();
				} 
			}
		}

		private void ResetBattleStore()
		{
			foreach (KeyValuePair<int , BattleStoreItemInfo> keyValuePair in AllBattleStoreItemInfo)
			{
				// Every item's count goes back to 0, so all of them can be bought again.
				keyValuePair.Value.PurchaseTimes = 0;
			}

			Save();
		}

		public void RefreshStore()
		{
			// Nothing happens when DailyDataManager reports that no WorldStore refresh is
			// available.
			if (Singleton<DailyDataManager>.Instance.IsRefreshTimeAvailable(PurchaseTimesType.WorldStore))
			{
				ResetBattleStore();

				Singleton<MessageManager>.Instance.CastEvent("Data" ,
					"RefreshBattleStore"); //广播消息，更新商店
				MessageHelper.ShowShortMessage(LocalizationHelper.FormatString("LOCAL_TEXT_CS_322"));
			}
		}

		public void Save()
		{
			List<GuildStoreSaveData> dataList = new List<GuildStoreSaveData>();
			foreach (KeyValuePair<int , BattleStoreItemInfo> pair in AllBattleStoreItemInfo)
			{
				dataList.Add(pair.Value.GetSaveData());
			}

			// The same list is written under the hero's local BattleStoreData key and sent to the
			// server.
			LocalSaveDataManager.Instance.SaveHeroData("BattleStoreData", dataList);
			Singleton<ServerDataManager>.Instance.SaveBattleStoreData(dataList);
		}

		[SingletonData("LoadData")]
		public void Load()
		{
			List<GuildStoreSaveData> dataList = LocalSaveDataManager.Instance.LoadHeroDataList<GuildStoreSaveData>("BattleStoreData");
			if (dataList != null)
			{
				foreach (GuildStoreSaveData data in dataList)
				{
					// Saved entries whose ID is not in the current configuration are skipped.
					if (AllBattleStoreItemInfo.ContainsKey(data.ID))
					{
						AllBattleStoreItemInfo[data.ID].RefreshData(data);
					}
				}
			}
		}

		public void LoadFromServer(JsonData data)
		{
			if (!data.ContainsKey("battleStoreData"))
				return;
			JsonData storeData = data["battleStoreData"];
			if (storeData != null && storeData["BattleStoreData"] != null)
			{
				// The nested BattleStoreData value is turned back into a JSON string and parsed
				// into save records.
				List<GuildStoreSaveData> saveDatas = JsonHelper.JsonToClasses<GuildStoreSaveData>(storeData["BattleStoreData"].ToString());
				foreach (GuildStoreSaveData data1 in saveDatas)
				{
					if (AllBattleStoreItemInfo.ContainsKey(data1.ID))
					{
						AllBattleStoreItemInfo[data1.ID].RefreshData(data1);
					}
				}
			}
		}
	}
}
