/*
 * Keeps the guild store's entries keyed by item ID. InitLocalData builds them from LocalData's
 * GuildStoreDataList, and saved state from the local save or from server JSON is then laid over
 * them. That overlay only touches IDs already built, so InitLocalData has to run before Load or
 * LoadFromServer. A purchase checks the sold-out flag and the GuildGold cost, grants the item,
 * reports it to the server and raises a data event. Resets zero every entry's PurchaseTimes and
 * come from a player refresh, an account reset flag or the daily server refresh. Each purchase or
 * reset ends in Save, which writes a local copy and a cloud copy.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using LitJson;

namespace IxdeZo.Data

{

    /// <summary>
    /// 道行商店管理器
    /// </summary>
    [XLua.Hotfix(XLua.HotfixFlag.Stateless)]
    [XLua.LuaCallCSharp(XLua.GenFlag.No)]
    public class GuildStoreManager : Singleton<GuildStoreManager>
    {
        /// <summary>
        /// 每个商品属性id和商品属性
        /// </summary>
        public Dictionary<int, GuildStoreItemInfo> AllGuildStoreInfo = new Dictionary<int, GuildStoreItemInfo>();

        /// <summary>
        /// 刷新消耗的道行币
        /// </summary>
        public int GuildRefreshPrice
        {
            get
            {
                // The cost of the next manual refresh, looked up from CommonData for the guild
                // store using today's refresh count kept by DailyDataManager, so the price can
                // change after each refresh.
                return (int)CommonData.Instance.GetTimesDiamondPrice(
                    PurchaseTimesType.GuildStore,
                    (int)DailyDataManager.Instance.GuildStoreRefreshTime);
            }

        }

        /// <summary>
        /// 购买商品
        /// </summary>
        public void PurchaseItem(GuildStoreItemInfo item)
        {
            // A sold-out entry returns at once, with no save and no event.
            if (item.IsSoldOut)
                return;

            // The purchase only goes ahead when RewardHelper accepts a GuildGold cost of
            // item.Price. The localized text and the log change type are passed along to that
            // check.
            if (RewardHelper.IsCostAvailable(
                UsedItemType.GuildGold,
                item.Price,
                LocalizationHelper.FormatString("LOCAL_TEXT_CS_373"),
                IxviVexDataLog.ConsumeChangeType.GuildStorePurchase)
                )
            {
                // SoldThisItem grants the reward and returns it as a list, which is sent to the
                // server together with the entry's name and price.
                var rewardList = item.SoldThisItem();
                ServerDataManager.Instance.SendStoreResult("guildStore", UsedItemType.GuildGold, item.ToString(), item.Price, rewardList);
                // Listeners get the purchased entry itself as the event payload under the name
                // SoldGuildStoreItem.
                MessageManager.Instance.CastEvent(MessageType.Data, null, item, "SoldGuildStoreItem");
            }
            // Runs whether or not the cost was accepted, so the current state is written either
            // way.
            Save();
        }
        /// <summary>
        /// 初始化本地数据
        /// </summary>
        [SingletonDataAttribute("Init", new string[] { "IxdeZo.Data.ItemManager.InitLocalData", "IxdeZo.Data.EquipManager.InitLocalData", "IxdeZo.Data.GeniusManager.InitLocalData", "IxdeZo.Data.JewelManager.InitLocalData", "IxdeZo.Data.PetManager.InitLocalData" })]
        public override void InitLocalData()
        {
            // Clearing first keeps Dictionary.Add from throwing on IDs that are already present if
            // this runs again. A duplicate ID inside GuildStoreDataList would still throw.
            AllGuildStoreInfo.Clear();
            LocalData.Instance.GuildStoreDataList.ForEach(t => AllGuildStoreInfo.Add(t.ID, new GuildStoreItemInfo(t)));
        }


        /// <summary>
        /// 初始化事件监听
        /// </summary>
        [SingletonDataAttribute("InitEventListener", new string[] { })]
        public override void InitEventListener()
        {
            // account
            AccountManager.Instance.ResetEvent += HandlerRefreshStore;
            MonoSingleton<ServerManager>.Instance.OnServerMessageEvent += HandleOnServerMessageEvent;
            // The daily server refresh clears purchase counts the same way the account reset flag
            // does.
            MonoSingleton<ServerManager>.Instance.DailyCommonRefreshServer += ResetGuildStore;
        }

        /// <summary>
        /// 服务器推送消息
        /// </summary>
        void HandleOnServerMessageEvent(string eventName, JsonData data)
        {
        }

        /// <summary>
        /// 刷新回调
        /// </summary>
        public void HandlerRefreshStore(JsonData json)
        {
            // LitJson's JsonData is cast to IDictionary to test for the key first, so a reply
            // without needRefreshCommonData leaves the store untouched.
            if (((IDictionary)json).Contains("needRefreshCommonData"))
                if ((bool)json["needRefreshCommonData"])
                {
                    ResetGuildStore();
                }
        }

        /// <summary>
        /// 刷新重置
        /// </summary>
        void ResetGuildStore()
        {
            foreach (var info in AllGuildStoreInfo)
            {
                // Only the purchase count is zeroed. The entries and their items stay the same,
                // and Save runs once after the loop.
                info.Value.PurchaseTimes = 0;
            }
            Save();
        }

        /// <summary>
        /// 刷新物品
        /// </summary>
        public void RefreshStore()
        {
            // A manual refresh only happens when DailyDataManager allows another guild store
            // refresh. Otherwise nothing changes and no message is shown.
            if (DailyDataManager.Instance.IsRefreshTimeAvailable(PurchaseTimesType.GuildStore))
            {
                ResetGuildStore();
                // The event is raised after the reset, so listeners redraw with counts that are
                // already zeroed.
                MessageManager.Instance.CastEvent(MessageType.Data, "RefreshGuildStore");
                MessageHelper.ShowShortMessage(LocalizationHelper.FormatString("LOCAL_TEXT_CS_322"));
            }
        }

        /// <summary>
        /// 本地保存
        /// </summary>
        public void Save()
        {
            var saveDataList = new List<GuildStoreSaveData>();
            foreach (var info in AllGuildStoreInfo)
            {
                saveDataList.Add(info.Value.GetSaveData());
            }
            // The key "GuildStoreData" must match the key that Load reads.
            LocalSaveDataManager.Instance.SaveHeroData("GuildStoreData", saveDataList);

            // 云存档
            ServerDataManager.Instance.SaveGuildStoreData(saveDataList);
        }

        /// <summary>
        /// 本地载入
        /// </summary>
        [SingletonDataAttribute("LoadData", new string[] { })]
        public void Load()
        {
            var saveDataList = LocalSaveDataManager.Instance.LoadHeroDataList<GuildStoreSaveData>("GuildStoreData");
            if (saveDataList != null)
            {
                foreach (var itemSaveData in saveDataList)
                {
                    // Saved records whose ID is not in the current table are skipped, so an entry
                    // that was removed from the table drops out without an error.
                    if (AllGuildStoreInfo.ContainsKey(itemSaveData.ID))
                    {
                        AllGuildStoreInfo[itemSaveData.ID].RefreshData(itemSaveData);
                    }
                }
            }
        }

        public void LoadFromServer(JsonData data)
        {
            // The server object nests the list under guildStoreData and then GuildStoreData. The
            // inner list is turned back into a JSON string for JsonHelper to parse.
            var commonStoreData = data["guildStoreData"];
            if (commonStoreData != null && commonStoreData["GuildStoreData"] != null)
            {
                List<GuildStoreSaveData> GuildStoreDataList =
                    JsonHelper.JsonToClasses<GuildStoreSaveData>(
                        commonStoreData["GuildStoreData"].ToString()) as List<GuildStoreSaveData>;

                // As in Load, only IDs already built from the table are updated.
                foreach (var itemSaveData in GuildStoreDataList)
                {
                    if (AllGuildStoreInfo.ContainsKey(itemSaveData.ID))
                    {
                        AllGuildStoreInfo[itemSaveData.ID].RefreshData(itemSaveData);
                    }
                }
            }
        }
    }
}
