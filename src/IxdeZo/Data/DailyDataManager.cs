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

        private int _buildTimeNum;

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
        /// Whether one more purchase of the type (a Build reroll) can be made today: one must be
        /// left and the hero must have the diamonds that the type's price for the times made asks,
        /// which are then paid. Too few diamonds show a message.
        /// </summary>
        public bool IsRefreshTimeAvailable(PurchaseTimesType type)
        {
            if (LeftBuildTime <= 0)
            {
                return false;
            }
            int price = Singleton<CommonData>.Instance.GetTimesDiamondPrice(type, _buildTimeNum);
            if (User.Me.CurHero.Diamond < price)
            {
                MessageHelper.ShowShortMessage(LocalizationHelper.FormatString("LOCAL_CS_TEXT_OLD_62"));
                return false;
            }
            User.Me.CurHero.Diamond -= price;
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
            _buildTimeNum = 0;
            Save();
        }

        private void Save()
        {
            DailyCommonSaveData data = new DailyCommonSaveData();
            data.LeftPvpRushTime = _leftPvpRushTime;
            data.BlackStoreTimes_Num = _blackStoreTimesNum;
            data.BuildTime_Num = _buildTimeNum;
            LocalSaveDataManager.Instance.SaveHeroData("_DailyCommonData", data);
        }
    }
}
