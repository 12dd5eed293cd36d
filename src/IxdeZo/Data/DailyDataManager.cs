using FensaVel.UI;
using LitJson;

namespace IxdeZo.Data
{
    /// <summary>
    /// The hero's daily counters (PvP tries and stage sweeps left, black-store, guild task, guild
    /// store, stage sweep and fast fight purchases, smithy rerolls, friend coins that may still be sent and taken).
    /// They go back to the day's start values when the server says a new day has begun, and are
    /// saved locally on every change.
    /// </summary>
    public class DailyDataManager : Singleton<DailyDataManager>
    {
        private int _leftPvpRushTime;

        private int _blackStoreTimesNum;

        private int _leftStageRushTime;

        private int _stageRushBuyTimeNum;

        private int _fastFightTimeNum;

        private int _leftDungeonStageRushTime;

        private int _dungeonStageRushBuyTimeNum;

        private int _pvpBuyTimesNum;

        private int _buildTimeNum;

        private int _guildTaskRefreshTimes;

        private int _guildStoreRefreshTime;

        private int _battleStoreRefreshTime;

        private int _worldStoreRefreshTime;
        private int _leftFriCoinSendTime;

        private int _leftFriCoinReceiveTime;

        private int _refreshPetTimeNum;

        private int _petDrawingOnceTimes;

        /// <summary>
        /// The pet draw wheel's resets today, and its free single draws taken today.
        /// </summary>
        public int RefreshPetTime_num
        {
            get { return _refreshPetTimeNum; }
            set
            {
                _refreshPetTimeNum = value;
                Save();
            }
        }

        public int PetDrawingOnceTimes
        {
            get { return _petDrawingOnceTimes; }
            set
            {
                _petDrawingOnceTimes = value;
                Save();
            }
        }

        public int LeftFriCoinSendTime
        {
            get { return _leftFriCoinSendTime; }
            set
            {
                _leftFriCoinSendTime = value;
                Save();
            }
        }

        public int LeftFriCoinReceiveTime
        {
            get { return _leftFriCoinReceiveTime; }
            set
            {
                _leftFriCoinReceiveTime = value;
                Save();
            }
        }

        /// <summary>
        /// The stage sweeps left today; the daily refresh sets them from the DailyCommonData table.
        /// </summary>
        public int LeftStageRushTime
        {
            get { return _leftStageRushTime; }
            set
            {
                _leftStageRushTime = value;
                Save();
            }
        }

        public int LeftPvpRushTime
        {
            get { return _leftPvpRushTime; }
            set
            {
                _leftPvpRushTime = value;
                Save();
            }
        }

        public int BlackStoreTimes_Num
        {
            get { return _blackStoreTimesNum; }
            set
            {
                _blackStoreTimesNum = value;
                Save();
            }
        }

        public int GuildTaskRefreshTimes
        {
            get { return _guildTaskRefreshTimes; }
            set
            {
                _guildTaskRefreshTimes = value;
                Save();
            }
        }

        public int GuildStoreRefreshTime
        {
            get { return _guildStoreRefreshTime; }
            set
            {
                _guildStoreRefreshTime = value;
                Save();
            }
        }

        /// <summary>
        /// The stage sweeps bought today.
        /// </summary>
        public int StageRushBuyTime_Num
        {
            get { return _stageRushBuyTimeNum; }
            set
            {
                _stageRushBuyTimeNum = value;
                Save();
            }
        }

        /// <summary>
        /// The fast fights bought today.
        /// </summary>
        public int FastFightTime_Num
        {
            get { return _fastFightTimeNum; }
            set
            {
                _fastFightTimeNum = value;
                Save();
            }
        }

        /// <summary>
        /// The guild battle store refreshes bought today (priced as WorldStore).
        /// </summary>
        public int BattleStoreRefreshTime
        {
            get { return _battleStoreRefreshTime; }
            set
            {
                _battleStoreRefreshTime = value;
                Save();
            }
        }

        /// <summary>
        /// The world boss store's restocks today (priced as WorldStore).
        /// </summary>
        public int WorldStoreRefreshTime
        {
            get { return _worldStoreRefreshTime; }
            set
            {
                _worldStoreRefreshTime = value;
                Save();
            }
        }

        /// <summary>
        /// The dungeon sweeps left today; the daily refresh sets them from the DailyCommonData table.
        /// </summary>
        public int LeftDungeonStageRushTime
        {
            get { return _leftDungeonStageRushTime; }
            set
            {
                _leftDungeonStageRushTime = value;
                Save();
            }
        }

        public int LeftFastFightTime
        {
            get { return GetMaxTimes(PurchaseTimesType.FastFight) - _fastFightTimeNum; }
        }

        /// <summary>
        /// The smithy's offers rerolled today.
        /// </summary>
        public int BuildTime_Num
        {
            get { return _buildTimeNum; }
            set
            {
                _buildTimeNum = value;
                Save();
            }
        }

        /// <summary>
        /// The rerolls left today: the hero's privilege row's BuildTime less those made.
        /// </summary>
        public int LeftBuildTime
        {
            get { return GetMaxTimes(PurchaseTimesType.Build) - _buildTimeNum; }
        }

        /// <summary>
        /// How many purchases of that type the hero's privilege (VIP) level allows a day: the
        /// PrivilegeData row of that level; none without a row. The guild's refreshes have no limit.
        /// </summary>
        public int GetMaxTimes(PurchaseTimesType type)
        {
            if (type == PurchaseTimesType.GuildTask || type == PurchaseTimesType.GuildStore || type == PurchaseTimesType.WorldStore)
            {
                return int.MaxValue;
            }
            PrivilegeData row = MonoSingleton<LocalData>.Instance.PrivilegeDataList.Find(t => t.ID == Singleton<PrivilegeManager>.Instance.UserPrivilege);
            if (row == null)
            {
                return 0;
            }
            switch (type)
            {
                case PurchaseTimesType.Stage:
                    return row.StageRushBuyTime;
                case PurchaseTimesType.FastFight:
                    return row.FastFightTime;
                case PurchaseTimesType.Dungeon:
                    return row.DungeonStageRushBuyTime;
                case PurchaseTimesType.Pvp:
                    return row.PvpBuyTime;
                case PurchaseTimesType.Build:
                    return row.BuildTime;
                default:
                    return row.BlackStoreRefreshTime;
            }
        }

        private int GetBoughtTimes(PurchaseTimesType type)
        {
            switch (type)
            {
                case PurchaseTimesType.Stage:
                    return _stageRushBuyTimeNum;
                case PurchaseTimesType.FastFight:
                    return _fastFightTimeNum;
                case PurchaseTimesType.Dungeon:
                    return _dungeonStageRushBuyTimeNum;
                case PurchaseTimesType.Pvp:
                    return _pvpBuyTimesNum;
                case PurchaseTimesType.Build:
                    return _buildTimeNum;
                case PurchaseTimesType.GuildTask:
                    return _guildTaskRefreshTimes;
                case PurchaseTimesType.GuildStore:
                    return _guildStoreRefreshTime;
                case PurchaseTimesType.WorldStore:
                    return _battleStoreRefreshTime;
                default:
                    return _blackStoreTimesNum;
            }
        }

        /// <summary>
        /// Pays the next purchase of that type when the day's limit allows one and the hero has its
        /// diamonds (too few: it says so); false, and nothing paid, otherwise. It counts the guild's
        /// refreshes; the callers of the other types count theirs.
        /// </summary>
        public bool IsRefreshTimeAvailable(PurchaseTimesType type)
        {
            int bought = GetBoughtTimes(type);
            if (bought >= GetMaxTimes(type))
            {
                return false;
            }
            int price = Singleton<CommonData>.Instance.GetTimesDiamondPrice(type, bought);
            if (!RewardHelper.IsCostAvailable(UsedItemType.Diamond, price, LocalizationHelper.FormatString("LOCAL_TEXT_CS_600"), IxviVexDataLog.ConsumeChangeType.Other))
            {
                return false;
            }
            if (type == PurchaseTimesType.GuildStore)
            {
                GuildStoreRefreshTime += 1;
            }
            else if (type == PurchaseTimesType.GuildTask)
            {
                GuildTaskRefreshTimes += 1;
            }
            else if (type == PurchaseTimesType.WorldStore)
            {
                BattleStoreRefreshTime += 1;
            }
            return true;
        }

        /// <summary>
        /// Offers one more stage sweep (or PvP try, or dungeon sweep) for diamonds (NormalPurchasePopup); a purchase casts "Data"
        /// purchaseTimeSuccess.
        /// </summary>
        public void PurchaseTimes(PurchaseTimesType type)
        {
            int bought = GetBoughtTimes(type);
            System.Action purchase = () =>
            {
                if (IsRefreshTimeAvailable(type))
                {
                    if (type == PurchaseTimesType.Pvp)
                    {
                        _pvpBuyTimesNum++;
                        LeftPvpRushTime++;
                    }
                    else if (type == PurchaseTimesType.Dungeon)
                    {
                        _dungeonStageRushBuyTimeNum++;
                        LeftDungeonStageRushTime++;
                    }
                    else
                    {
                        _leftStageRushTime++;
                        StageRushBuyTime_Num++;
                    }
                    Singleton<MessageManager>.Instance.CastEvent("Data", "purchaseTimeSuccess");
                    Singleton<MMUIManager>.Instance.CloseWindow("NormalPurchasePopup");
                }
            };
            Singleton<MMUIManager>.Instance.OpenWindow("NormalPurchasePopup", MMUIHelper.Hash("Title", type.ToString(), "Content", MMUIHelper.BuildString(bought, "/", GetMaxTimes(type)), "ContentTips", string.Empty, "Price", Singleton<CommonData>.Instance.GetTimesDiamondPrice(type, bought), "PurchaseCallBack", purchase));
        }

        [SingletonData("InitEventListener")]
        public override void InitEventListener()
        {
            Singleton<AccountManager>.Instance.ResetEvent += HandleResetEvent;
        }

        private void HandleResetEvent(JsonData data)
        {
            if ((bool)data["needRefreshCommonData"])
            {
                ConfirmRefresh();
            }
        }

        [SingletonData("NewHeroData")]
        public override void InitNewHeroData()
        {
            ConfirmRefresh();
        }

        [SingletonData("LoadData")]
        public void Load()
        {
            DailyCommonSaveData data = LocalSaveDataManager.Instance.LoadHeroData<DailyCommonSaveData>("_DailyCommonData");
            if (data != null)
            {
                _leftPvpRushTime = data.LeftPvpRushTime;
                _blackStoreTimesNum = data.BlackStoreTimes_Num;
                _leftStageRushTime = data.LeftStageRushTime;
                _stageRushBuyTimeNum = data.StageRushBuyTime_Num;
                _fastFightTimeNum = data.FastFightTime_Num;
                _leftDungeonStageRushTime = data.LeftDungeonStageRushTime;
                _dungeonStageRushBuyTimeNum = data.DungeonStageRushBuyTime_Num;
                _pvpBuyTimesNum = data.PvpBuyTimes_Num;
                _buildTimeNum = data.BuildTime_Num;
                _guildTaskRefreshTimes = data.GuildTaskRefreshTimes;
                _guildStoreRefreshTime = data.GuildStoreRefreshTime;
                _battleStoreRefreshTime = data.BattleStoreRefreshTime;
                _worldStoreRefreshTime = data.WorldStoreRefreshTime;
                _leftFriCoinSendTime = data.LeftFriCoinSendTime;
                _leftFriCoinReceiveTime = data.LeftFriCoinReceiveTime;
                _refreshPetTimeNum = data.RefreshPetTime_num;
                _petDrawingOnceTimes = data.PetDrawingOnceTimes;
            }
        }

        /// <summary>
        /// Applies the daily refresh: the PvP tries and stage sweeps go back to the day's allowance
        /// (PvpTime and LeftStageRushTime of the DailyCommonData table), so do the friend coins (its
        /// FriCoinSendTime and FriCoinReceiveTime), and the bought refreshes go to 0.
        /// </summary>
        public void ConfirmRefresh()
        {
            _leftPvpRushTime = MonoSingleton<LocalData>.Instance.DailyCommonData[0].PvpTime;
            _leftFriCoinSendTime = MonoSingleton<LocalData>.Instance.DailyCommonData[0].FriCoinSendTime;
            _leftFriCoinReceiveTime = MonoSingleton<LocalData>.Instance.DailyCommonData[0].FriCoinReceiveTime;
            _blackStoreTimesNum = 0;
            _leftStageRushTime = MonoSingleton<LocalData>.Instance.DailyCommonData[0].LeftStageRushTime;
            _stageRushBuyTimeNum = 0;
            _fastFightTimeNum = 0;
            _leftDungeonStageRushTime = MonoSingleton<LocalData>.Instance.DailyCommonData[0].LeftDungeonStageRushTime;
            _dungeonStageRushBuyTimeNum = 0;
            _pvpBuyTimesNum = 0;
            _buildTimeNum = 0;
            _guildTaskRefreshTimes = 0;
            _guildStoreRefreshTime = 0;
            _battleStoreRefreshTime = 0;
            _worldStoreRefreshTime = 0;
            _refreshPetTimeNum = 0;
            _petDrawingOnceTimes = 0;
            Save();
        }

        private void Save()
        {
            DailyCommonSaveData data = new DailyCommonSaveData();
            data.LeftPvpRushTime = _leftPvpRushTime;
            data.BlackStoreTimes_Num = _blackStoreTimesNum;
            data.LeftStageRushTime = _leftStageRushTime;
            data.StageRushBuyTime_Num = _stageRushBuyTimeNum;
            data.FastFightTime_Num = _fastFightTimeNum;
            data.LeftDungeonStageRushTime = _leftDungeonStageRushTime;
            data.DungeonStageRushBuyTime_Num = _dungeonStageRushBuyTimeNum;
            data.PvpBuyTimes_Num = _pvpBuyTimesNum;
            data.BuildTime_Num = _buildTimeNum;
            data.GuildTaskRefreshTimes = _guildTaskRefreshTimes;
            data.GuildStoreRefreshTime = _guildStoreRefreshTime;
            data.BattleStoreRefreshTime = _battleStoreRefreshTime;
            data.WorldStoreRefreshTime = _worldStoreRefreshTime;
            data.LeftFriCoinSendTime = _leftFriCoinSendTime;
            data.LeftFriCoinReceiveTime = _leftFriCoinReceiveTime;
            data.RefreshPetTime_num = _refreshPetTimeNum;
            data.PetDrawingOnceTimes = _petDrawingOnceTimes;
            LocalSaveDataManager.Instance.SaveHeroData("_DailyCommonData", data);
        }
    }
}
