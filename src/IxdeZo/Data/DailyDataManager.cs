using LitJson;

namespace IxdeZo.Data
{
    /// <summary>
    /// The hero's daily counters (PvP tries left, black-store refreshes bought). They go back to
    /// the day's start values when the server says a new day has begun, and are saved locally on
    /// every change.
    /// </summary>
    public class DailyDataManager : Singleton<DailyDataManager>
    {
        private int _leftPvpRushTime;

        private int _blackStoreTimesNum;

        private int _leftStageRushTime;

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
            }
        }

        /// <summary>
        /// Applies the daily refresh: the PvP tries and stage sweeps go back to the day's allowance
        /// (PvpTime and LeftStageRushTime of the DailyCommonData table) and the bought refreshes to 0.
        /// </summary>
        public void ConfirmRefresh()
        {
            _leftPvpRushTime = MonoSingleton<LocalData>.Instance.DailyCommonData[0].PvpTime;
            _blackStoreTimesNum = 0;
            _leftStageRushTime = MonoSingleton<LocalData>.Instance.DailyCommonData[0].LeftStageRushTime;
            Save();
        }

        private void Save()
        {
            DailyCommonSaveData data = new DailyCommonSaveData();
            data.LeftPvpRushTime = _leftPvpRushTime;
            data.BlackStoreTimes_Num = _blackStoreTimesNum;
            data.LeftStageRushTime = _leftStageRushTime;
            LocalSaveDataManager.Instance.SaveHeroData("_DailyCommonData", data);
        }
    }
}
