/*
 * Runs the black market as six random entries with IDs 1 to 6, up to three of them discounted. The
 * list is regenerated on a paid refresh, on a server signal or for a new hero. Generation draws
 * each entry by weight from LocalData's store table, then picks the discounts, then sets the
 * prices, in that order. Purchases and refreshes write the list locally under "_StoreList" and to
 * the cloud save. Loading replaces the whole list from those records. Scheduled refreshes fall at
 * 9:00, 12:00 and 18:00 server time.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using LitJson;
using UnityEngine;

namespace IxdeZo.Data
{

    /// <summary>
    /// 黑市管理器
    /// </summary>
    [XLua.Hotfix(XLua.HotfixFlag.Stateless)]
    [XLua.LuaCallCSharp(XLua.GenFlag.No)]
    public class StoreManager : Singleton<StoreManager>
    {
        /// <summary>
        /// 每个商品属性id和商品属性
        /// </summary>
        public Dictionary<int, StoreItemInfo> AllStoreItemInfo = new Dictionary<int, StoreItemInfo>();


        /// <summary>
        /// 刷新时间
        /// </summary>
        public DateTime NextRefreshTime
        {
            // The next scheduled refresh after the current server time.
            get { return GetNextRefreshTime(MonoSingleton<ServerManager>.Instance.CurrentServerTime); }
        }

        /// <summary>
        /// 刷新时间
        /// </summary>
        public TimeSpan refreshTimeSpan
        {
            // Time left until that refresh, for example 1 h 30 min at 10:30.
            get { return NextRefreshTime - MonoSingleton<ServerManager>.Instance.CurrentServerTime; }
        }

        /// <summary>
        /// 黑市刷新
        /// </summary>
        public int CurrentRefreshPrice
        {
            get
            {
                // The price of the next paid refresh from CommonData, using today's black store
                // refresh count.
                return (int)CommonData.Instance.GetTimesDiamondPrice(
                    PurchaseTimesType.BlackStore,
                    (int)DailyDataManager.Instance.BlackStoreTimes_Num);
            }
        }
		 /// <summary>
        /// 刷新物品
        /// </summary>
        public void RefreshStoreItemInfo()
        {
            // The count goes up before the new list is built, so CurrentRefreshPrice read
            // afterwards already gives the price of the following refresh.
            DailyDataManager.Instance.BlackStoreTimes_Num += 1;
            GetNewStoreItem();
            
            // Listeners hear RefreshStoreItem before the new list is saved.
            MessageManager.Instance.CastEvent(MessageType.Data, "RefreshStoreItem");
            SaveCommonStoreData();
            MessageHelper.ShowShortMessage(LocalizationHelper.FormatString("LOCAL_TEXT_CS_322"));
        }
        /// <summary>
        /// 初始化事件监听
        /// </summary>
        [SingletonDataAttribute("InitEventListener", new string[] { })]
        public override void InitEventListener()
        {

            // account
            MonoSingleton<ServerManager>.Instance.OnServerMessageEvent += OnServerMessage;
            // Both the pushed server message and the account's server data lead to AutoRefresh.
            AccountManager.Instance.ServerDataEvent += RefreshonTime;
        }

        /// <summary>
        /// 服务器推送消息
        /// </summary>
        void OnServerMessage(string eventName, JsonData data)
        {
            if (eventName == "needRefreshStore")
            {
                AutoRefresh();
            }
        }

        /// <summary>
        /// 服务器数据刷新
        /// </summary>
        /// <param name="json">Json.</param>
        public void RefreshonTime(JsonData json)
        {
            // JsonData is tested through IDictionary first, so a missing needRefreshStore key is
            // ignored.
            if (((IDictionary)json).Contains("needRefreshStore"))
                if ((bool)json["needRefreshStore"])
                {
                    AutoRefresh();
                }
        }
        /// <summary>
        /// 刷新已经购买剩余商品
        /// </summary>
        public void GetNewStoreItem()
        {
            if (AllStoreItemInfo == null)
            {
                AllStoreItemInfo = new Dictionary<int, StoreItemInfo>();
            }
            // All old entries, sold or not, are dropped.
            AllStoreItemInfo.Clear();
            
            //获得六个商品信息
            for (int i = 0; i < 6; i++)
            {
                //得到随机的商品
                StoreItemInfo storeItemInfo = GetRandomStoreItem();
                //获得id
                storeItemInfo.ID = i + 1;
                // IDs are fixed at 1 to 6, which is what GetDisCountID draws from.
                AllStoreItemInfo.Add(storeItemInfo.ID, storeItemInfo);
            }
           
            //找出打折的物品id
            var DiID = GetDisCountID();
            // Discounts must be set before prices, because GetItemPrice multiplies by Discount.
            // For example, entry 3 drawn at 0.8 with a base price of 200 ends at 160.
            for (int i = 0; i < DiID.Count; i++)
            {
                AllStoreItemInfo[DiID[i]].GetDiscountID();
            }
            //取出打折后的价钱
            foreach (var storeItemInfo in AllStoreItemInfo.Values)
            {
                // Prices are computed for all six entries, discounted or not.
                storeItemInfo.GetItemPrice();
            }
        }
        /// <summary>
        /// 得到随机的商品
        /// </summary>
        public StoreItemInfo GetRandomStoreItem()
        {

            //得到随机商品的list
            var randomList = new List<RandomObject>();

            // Rows with a weight of 0 never enter the draw.
            foreach (var data in MonoSingleton<LocalData>.Instance.AllStoreRandomDataList)
            {
                if (data.Weight != 0)
                {
                    var tempData = new RandomObject();
                    tempData.Id = data.ID;
                    tempData.Weight = data.Weight;
                    randomList.Add(tempData);
                }
            }
            //取出一个
            var id = RandomHelper.GetRandomList(randomList, 1)[0].Id;
            

            //获得该ID对应的数据
            var ThisRandomData = MonoSingleton<LocalData>.Instance.AllStoreRandomDataList[id - 1];

            // The drawn row was fetched at position ID minus one, so table IDs must run from 1 in
            // list order. Its RewardType name is parsed here, and an unknown name throws.
            var rewardType = (CommonRewardType)Enum.Parse(typeof (CommonRewardType), ThisRandomData.RewardType);

            
            switch (rewardType)
            {
                //刷新出来的是武器
                case CommonRewardType.Equip:

                    var thisUsedType = (UsedItemType)Enum.Parse(typeof(UsedItemType), ThisRandomData.ThisUsedItemType);
                    // Equipment comes from EquipManager together with its own diamond price, which
                    // becomes the store price.
                    var infoOfEquip = Singleton<EquipManager>.Instance.CreateEquipToStore();

                    return new StoreItemInfo(CommonRewardType.Equip, infoOfEquip.EquipToMake, thisUsedType, infoOfEquip.DiamondPrice);

                //刷新出物品
                case CommonRewardType.Item:
                    //随机物品（按规则）
                    var itemInfo = EDRandomHelper.GetrandomItem(RandomType.Store);
                    // Items and genius fragments take their quantity and currency from the table
                    // row, and their price is set later by GetItemPrice.
                    return new StoreItemInfo(CommonRewardType.Item, itemInfo, ThisRandomData.Value,
                        (UsedItemType)Enum.Parse(typeof(UsedItemType), ThisRandomData.ThisUsedItemType));

                //刷新出天赋
                case CommonRewardType.GeniusFrag:

                    //随机天赋ID（按照规则）
                    var natureInfo = EDRandomHelper.GetRandomGeniusFrag(RandomType.Store);
                    return new StoreItemInfo(CommonRewardType.GeniusFrag, natureInfo, ThisRandomData.Value,
                        (UsedItemType)Enum.Parse(typeof(UsedItemType), ThisRandomData.ThisUsedItemType));

                // Any other reward type gives an empty entry with default fields.
                default:
                   
                    return new StoreItemInfo();
            }
        }

        /// <summary>
        /// 商店物品购买响应
        /// </summary>
        /// <param name="item">Item.</param>
        public void PurchaseItem(StoreItemInfo item)
        {
            // Sold-out entries are ignored.
            if (item.IsSoldOut)
                return;

            var rewardList = item.SoldThisItem();
            // Reports the sale with the first reward's text, the entry's currency and its price.
            ServerDataManager.Instance.SendStoreResult("commonStore", item.ThisUsedItemType, rewardList[0].ToString(), item.Price, rewardList);

            MessageManager.Instance.CastEvent(MessageType.Data, null, item, "SoldStoreItem");
            SaveCommonStoreData();
        }  

        /// <summary>
        /// 初始化新账户
        /// </summary>
        [SingletonDataAttribute("NewHeroData", new string[] { })]
        public override void InitNewHeroData()
        {
            // Builds the list in memory only. Nothing is saved here.
            GetNewStoreItem();
        }

        /// <summary>
        /// 本地保存
        /// </summary>
        public void SaveCommonStoreData(out List<NormalStoreItemSaveData> outSaveList)
        {
            // Works like the other overload but writes only the local copy and hands the list
            // back, without sending it to the cloud save.
            var saveDataList = new List<NormalStoreItemSaveData>();
            foreach (var info in AllStoreItemInfo.Values)
            {
                saveDataList.Add(info.GetStoreItemData());
            }
            LocalSaveDataManager.Instance.SaveHeroData("_StoreList", saveDataList);

            outSaveList = saveDataList;
        }

        public void SaveCommonStoreData()
        {
            var saveDataList = new List<NormalStoreItemSaveData>();
            foreach (var info in AllStoreItemInfo.Values)
            {
                saveDataList.Add(info.GetStoreItemData());
            }
            LocalSaveDataManager.Instance.SaveHeroData("_StoreList", saveDataList);

            // 云存档
            ServerDataManager.Instance.SaveCommonStoreData(saveDataList);
        }

        /// <summary>
        /// 本地载入
        /// </summary>
        [SingletonDataAttribute("LoadData", new string[] { })]
        public void LoadCommonSotreData()
        {
            //初识化商店
            GetNewStoreItem();

            // A fresh list is generated first. Without a local save the hero keeps that random
            // list; with a save, the list is cleared and rebuilt from the records.
            var saveDataList = LocalSaveDataManager.Instance.LoadHeroDataList<NormalStoreItemSaveData>("_StoreList");
            if (saveDataList != null)
            {
                AllStoreItemInfo.Clear();
                foreach (var lifeSaveData in saveDataList)
                {
                    var storeItemInfo = new StoreItemInfo(lifeSaveData);
                    // A duplicate ID in the saved records would make Add throw.
                    AllStoreItemInfo.Add(storeItemInfo.ID, storeItemInfo);
                }
            }
        }
        public void LoadStoreServerData(JsonData data)
        {
            // Expects commonStoreData holding a StoreItemData list. The old list is replaced
            // entirely.
            var commonStoreData = data["commonStoreData"];

            List<NormalStoreItemSaveData> storeList = JsonHelper.JsonToClasses<NormalStoreItemSaveData>(commonStoreData["StoreItemData"].ToString()) as List<NormalStoreItemSaveData>;

            AllStoreItemInfo.Clear();
            foreach (var lifeSaveData in storeList)
            {
                var storeItemInfo = new StoreItemInfo(lifeSaveData);
                AllStoreItemInfo.Add(storeItemInfo.ID, storeItemInfo);
            }
        }
        /// <summary>
        /// 找出打折的物品ID
        /// </summary>
        /// <returns>The dis count I.</returns>
        public List<int> GetDisCountID()
        {
            //商店内物品的6个id随机得到可以打折的物品ID

            //最后的打折ID
            var DiID = new List<int>(6) { 1, 2, 3, 4, 5, 6 };
            var DID = new List<int>();
            // Each of IDs 1 to 6 is visited at most once, in random order, and chosen with a 30%
            // chance. The loop stops after three picks, so zero to three entries get a discount.
            while (DiID.Count > 0 && DID.Count < 3)
            {
                //随机得到列表里的数
                int index = UnityEngine.Random.Range(0, DiID.Count);
                //是否被抽到
                int rnd = UnityEngine.Random.Range(0, 100);
                int number = DiID[index];
                // For ints, Random.Range(0, 100) returns 0 to 99, so rnd values 0 to 29 select,
                // which is 30 in 100.
                if (rnd < 30)
                    DID.Add(number);

                //删去判定过概率的数
                DiID.Remove(number);
            }
            return DID;
        }

        /// <summary>
        /// 自动刷新(商店消失,重新刷新)
        /// </summary>
        public void AutoRefresh()
        {
            // Unlike RefreshStoreItemInfo, this leaves the paid refresh count alone and shows no
            // message.
            GetNewStoreItem();
            MessageManager.Instance.CastEvent(MessageType.Data, "RefreshStoreItem");
            SaveCommonStoreData();
        }

        public DateTime GetNextRefreshTime(DateTime time)
        {
            DateTime NextRefreshtime = new DateTime();
            // Buckets the hour: before 9 gives 9:00 today, 9 to 11 gives 12:00, 12 to 17 gives
            // 18:00, and 18 on gives 9:00 tomorrow. For example, 19:00 on the last day of a month
            // goes through AddDays to 9:00 on the first of the next month.
            if (time.Hour < 9)
            {
                NextRefreshtime = new DateTime(time.Year, time.Month, time.Day, 9, 0, 0);
            }
            else if (time.Hour >= 9 && time.Hour < 12)
            {
                NextRefreshtime = new DateTime(time.Year, time.Month, time.Day, 12, 0, 0);
            }
            else if (time.Hour >= 12 && time.Hour < 18)
            {
                NextRefreshtime = new DateTime(time.Year, time.Month, time.Day, 18, 0, 0);
            }
            else
            {
                //说明在18点以后
                var nextDayTime = time.AddDays(1);
                NextRefreshtime = new DateTime(nextDayTime.Year, nextDayTime.Month, nextDayTime.Day, 9, 0, 0);
            }

            return NextRefreshtime;
        }
    }
}
