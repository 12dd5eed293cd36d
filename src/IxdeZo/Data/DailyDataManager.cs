using LitJson;

namespace IxdeZo.Data
{
    /// <summary>
    /// The hero's daily counters (PvP tries left, black-store, guild task and guild store
    /// refreshes bought, friend coins that may still be sent and taken). They go back to the day's
    /// start values when the server says a new day has begun, and are saved locally on every change.
    /// </summary>
    public class DailyDataManager : Singleton<DailyDataManager>
    {
        private int _leftPvpRushTime;

        private int _blackStoreTimesNum;

        private int _buildTimeNum;

        private int _guildTaskRefreshTimes;

        private int _guildStoreRefreshTime;
        private int _leftFriCoinSendTime;

        private int _leftFriCoinReceiveTime;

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
            get
            {
                int privilege = Singleton<PrivilegeManager>.Instance.UserPrivilege;
                return MonoSingleton<LocalData>.Instance.PrivilegeDataList.Find(t => t.ID == privilege).BuildTime - _buildTimeNum;
            }
        }

        /// <summary>
        /// Pays today's next guild store or guild task refresh, or smithy reroll (Build, while one
        /// is left; the smithy counts it), in diamonds and counts it; with too few diamonds it says
        /// so and refuses.
        /// </summary>
        public bool IsRefreshTimeAvailable(PurchaseTimesType type)
        {
            if (type == PurchaseTimesType.Build && LeftBuildTime <= 0)
            {
                return false;
            }
            int times = type == PurchaseTimesType.GuildStore ? _guildStoreRefreshTime : type == PurchaseTimesType.Build ? _buildTimeNum : _guildTaskRefreshTimes;
            int price = Singleton<CommonData>.Instance.GetTimesDiamondPrice(type, times);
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
            return true;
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
                _buildTimeNum = data.BuildTime_Num;
                _guildTaskRefreshTimes = data.GuildTaskRefreshTimes;
                _guildStoreRefreshTime = data.GuildStoreRefreshTime;
                _leftFriCoinSendTime = data.LeftFriCoinSendTime;
                _leftFriCoinReceiveTime = data.LeftFriCoinReceiveTime;
            }
        }

        /// <summary>
        /// Applies the daily refresh: the PvP tries go back to the day's allowance (the PvpTime of
        /// the DailyCommonData table), so do the friend coins (its FriCoinSendTime and
        /// FriCoinReceiveTime), and the bought refreshes go to 0.
        /// </summary>
        public void ConfirmRefresh()
        {
            _leftPvpRushTime = MonoSingleton<LocalData>.Instance.DailyCommonData[0].PvpTime;
            _leftFriCoinSendTime = MonoSingleton<LocalData>.Instance.DailyCommonData[0].FriCoinSendTime;
            _leftFriCoinReceiveTime = MonoSingleton<LocalData>.Instance.DailyCommonData[0].FriCoinReceiveTime;
            _blackStoreTimesNum = 0;
            _buildTimeNum = 0;
            _guildTaskRefreshTimes = 0;
            _guildStoreRefreshTime = 0;
            Save();
        }

        private void Save()
        {
            DailyCommonSaveData data = new DailyCommonSaveData();
            data.LeftPvpRushTime = _leftPvpRushTime;
            data.BlackStoreTimes_Num = _blackStoreTimesNum;
            data.BuildTime_Num = _buildTimeNum;
            data.GuildTaskRefreshTimes = _guildTaskRefreshTimes;
            data.GuildStoreRefreshTime = _guildStoreRefreshTime;
            data.LeftFriCoinSendTime = _leftFriCoinSendTime;
            data.LeftFriCoinReceiveTime = _leftFriCoinReceiveTime;
            LocalSaveDataManager.Instance.SaveHeroData("_DailyCommonData", data);
        }
    }
}
