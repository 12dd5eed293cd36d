using System.Collections;

namespace IxdeZo.Data
{
    /// <summary>
    /// The hero's kept statistics: the highest stage and fight power reached, the fast fights
    /// done, and the state of the free fast fight (1 while it is available, 2 once used).
    /// </summary>
    public class GameStatisticsData : Singleton<GameStatisticsData>
    {
        public int MaxStage;

        public float MaxFight;

        public int TotalFastFightNum;

        public int FastFightState;

        [SingletonData("InitEventListener")]
        public override void InitEventListener()
        {
            Singleton<MessageManager>.Instance.AddListener(PowerEventHandler, "TotalPower");
        }

        /// <summary>
        /// A part of the hero's power changed (the key names it, a PowerChangeTriggerEnum): its
        /// power is counted anew from what it fights with (RoleDataManager.GetPower), and the
        /// highest reached is kept.
        /// </summary>
        private void PowerEventHandler(string key, Hashtable hash)
        {
            HeroInfo hero = User.Me.CurHero;
            hero.TotalPower = IxdeZo.Skill.RoleDataManager.GetPower(hero);
            MaxFight = System.Math.Max(MaxFight, hero.TotalPower);
        }

        [SingletonData("NewHeroData")]
        public override void InitNewHeroData()
        {
            MaxStage = 0;
            MaxFight = 0;
            TotalFastFightNum = 0;
            FastFightState = 0;
        }

        /// <summary>
        /// Each upgrade or rebirth makes one free fast fight available again.
        /// </summary>
        public void ResetWhenUpgradeOrRevive()
        {
            FastFightState = 1;
        }

        /// <summary>
        /// Saves the statistics locally and returns them, for requests that carry them.
        /// </summary>
        public GameStatisticsSaveData Save()
        {
            GameStatisticsSaveData data = new GameStatisticsSaveData
            {
                MaxStage = MaxStage,
                MaxFight = MaxFight,
                TotalFastFightNum = TotalFastFightNum,
                FastFightState = FastFightState
            };
            LocalSaveDataManager.Instance.SaveHeroData("_GameStatistics", data);
            return data;
        }

        [SingletonData("LoadData")]
        public void Load()
        {
            GameStatisticsSaveData data = LocalSaveDataManager.Instance.LoadHeroData<GameStatisticsSaveData>("_GameStatistics");
            if (data != null)
            {
                MaxStage = data.MaxStage;
                MaxFight = data.MaxFight;
                TotalFastFightNum = data.TotalFastFightNum;
                FastFightState = data.FastFightState;
            }
        }
    }
}
