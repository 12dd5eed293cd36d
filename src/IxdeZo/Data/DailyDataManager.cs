using LitJson;

namespace IxdeZo.Data
{
    /// <summary>
    /// The hero's daily counters (PvP tries left, black-store and guild task refreshes bought). They go back to
    /// the day's start values when the server says a new day has begun, and are saved locally on
    /// every change.
    /// </summary>
    public class DailyDataManager : Singleton<DailyDataManager>
    {
        private int _leftPvpRushTime;

        private int _blackStoreTimesNum;

        private int _guildTaskRefreshTimes;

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
                _guildTaskRefreshTimes = data.GuildTaskRefreshTimes;
            }
        }

        /// <summary>
        /// Applies the daily refresh: the PvP tries go back to the day's allowance (the PvpTime of
        /// the DailyCommonData table) and the bought refreshes to 0.
        /// </summary>
        public void ConfirmRefresh()
        {
            _leftPvpRushTime = MonoSingleton<LocalData>.Instance.DailyCommonData[0].PvpTime;
            _blackStoreTimesNum = 0;
            _guildTaskRefreshTimes = 0;
            Save();
        }

        private void Save()
        {
            DailyCommonSaveData data = new DailyCommonSaveData();
            data.LeftPvpRushTime = _leftPvpRushTime;
            data.BlackStoreTimes_Num = _blackStoreTimesNum;
            data.GuildTaskRefreshTimes = _guildTaskRefreshTimes;
            LocalSaveDataManager.Instance.SaveHeroData("_DailyCommonData", data);
        }
    }
}
