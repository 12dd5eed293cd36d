using System;
using System.Collections.Generic;
using FensaVel.Helper;
using LitJson;

namespace IxdeZo.Data
{
    /// <summary>
    /// The adventure: the hero throws dice and walks the current map's grids (AdventureMapData).
    /// A reward grid pays at once; an event grid (fight, question, merchant, totem) waits in the
    /// cached events until it is played. Throws are spent and recover one at a time
    /// (UniData.ThrowRecoverSeconds) up to UniData.MaxThrowTime, fill up at a new day, or are bought
    /// back; the day's tenth throw brings a dragon ball, and seven balls make a wish (AdvRewardManager). The
    /// server is told of each throw; its reply makes the throw. Changes cast "Adventure" events
    /// and are saved with the hero.
    /// </summary>
    public class AdventureManager : Singleton<AdventureManager>
    {
        private const int RecoverItemId = 0x36;

        public int CurMapId;
        public int CurGridId = 1;
        public int LeftThrowTime;
        public int ThrowTimeToday;
        public int RecoverTimeToday;
        public int DragonBallNum;

        public List<CachedAdvEvent> CachedEventList = new List<CachedAdvEvent>();
        public ThrowResult CachedSingleResult;
        public List<ThrowResult> CachedTenResultList = new List<ThrowResult>();

        /// <summary>Counts down to the next recovered throw while throws are below the maximum.</summary>
        public TimeCounter ThrowCounter = TimeCounter.NewCounter(CounterTypeEnum.Down);

        private Random _random = new Random();

        public AdventureMapData CurMap
        {
            get
            {
                List<AdventureMapData> maps = MonoSingleton<LocalData>.Instance.AdventureMapDataList;
                return maps.Find(t => t.ID == CurMapId) ?? maps[0];
            }
        }

        public bool IsThrowTimeFull
        {
            get { return LeftThrowTime >= MonoSingleton<UniData>.Instance.MaxThrowTime; }
        }

        public int NextRecoverCost
        {
            get { return Singleton<CommonData>.Instance.GetTimesDiamondPrice(PurchaseTimesType.Adventure, RecoverTimeToday); }
        }

        [SingletonData("InitEventListener")]
        public override void InitEventListener()
        {
            ServerManager.Instance.OnServerMessageEvent += HandlerServerEvent;
            Singleton<AccountManager>.Instance.ResetEvent += HandleResetEvent;
        }

        [SingletonData("NewHeroData")]
        public override void InitNewHeroData()
        {
            CurMapId = MonoSingleton<LocalData>.Instance.AdventureMapDataList[0].ID;
            CurGridId = 1;
            LeftThrowTime = MonoSingleton<UniData>.Instance.MaxThrowTime;
            ThrowTimeToday = 0;
            RecoverTimeToday = 0;
            DragonBallNum = 0;
            CachedEventList.Clear();
            Save();
        }

        [SingletonData("LoadData")]
        public void Load()
        {
            AdventureSaveData data = LocalSaveDataManager.Instance.LoadHeroData<AdventureSaveData>("_AdventureData");
            if (data == null)
            {
                InitNewHeroData();
                return;
            }
            CurMapId = data.CurMapId;
            CurGridId = data.CurGridId;
            LeftThrowTime = data.LeftThrowTime;
            ThrowTimeToday = data.ThrowTimeToday;
            RecoverTimeToday = data.RecoverTimeToday;
            DragonBallNum = data.DragonBallNum;
            CachedEventList.Clear();
            foreach (int gridType in data.CachedEvents)
            {
                CachedEventList.Add(CreateEvent((AdvGridType)gridType));
            }
            CheckRecover();
        }

        public void Save()
        {
            AdventureSaveData data = new AdventureSaveData();
            data.CurMapId = CurMapId;
            data.CurGridId = CurGridId;
            data.LeftThrowTime = LeftThrowTime;
            data.ThrowTimeToday = ThrowTimeToday;
            data.RecoverTimeToday = RecoverTimeToday;
            data.DragonBallNum = DragonBallNum;
            data.CachedEvents = CachedEventList.ConvertAll(t => (int)t.GridType);
            LocalSaveDataManager.Instance.SaveHeroData("_AdventureData", data);
        }

        private void HandleResetEvent(JsonData data)
        {
            if ((bool)data["needRefreshCommonData"])
            {
                ThrowTimeToday = 0;
                RecoverTimeToday = 0;
                LeftThrowTime = Math.Max(LeftThrowTime, MonoSingleton<UniData>.Instance.MaxThrowTime);
                CheckRecover();
                Save();
            }
        }

        public void Server_SingleThrow()
        {
            SendThrow("single", 0);
        }

        public void Server_TenThrow()
        {
            SendThrow("ten", 0);
        }

        /// <summary>
        /// The special dice throws the number chosen, for UniData.SpecialThrowPrice diamonds.
        /// </summary>
        public void Server_SpecialThrow(int num)
        {
            SendThrow("special", num);
        }

        private void SendThrow(string type, int num)
        {
            JsonData jd = new JsonData();
            jd["Type"] = type;
            jd["DiceNum"] = num;
            jd["LeftThrowTime"] = LeftThrowTime;
            MonoSingleton<ServerManager>.Instance.Send("advThrow", jd, "advThrow");
        }

        public void HandlerServerEvent(string eventName, JsonData data)
        {
            if (eventName != "advThrow" || !(bool)data["isSuccess"])
            {
                return;
            }
            string type = data["Type"].ToString();
            if (type == "ten")
            {
                TenThrow(Math.Min(10, LeftThrowTime));
            }
            else if (type == "special")
            {
                User.Me.CurHero.Diamond -= MonoSingleton<UniData>.Instance.SpecialThrowPrice;
                User.Me.CurHero.SaveCommonData();
                Throw(int.Parse(data["DiceNum"].ToString()));
            }
            else
            {
                SingleThrow();
            }
        }

        public void SingleThrow()
        {
            Throw(_random.Next(1, 7));
        }

        private void Throw(int diceNum)
        {
            if (LeftThrowTime <= 0)
            {
                return;
            }
            MissCachedEvents();
            CachedSingleResult = ThrowOnce(diceNum, true);
            Save();
            Singleton<MessageManager>.Instance.CastEvent("Adventure", "SingleThrow");
        }

        /// <summary>
        /// Throws count dice one after another (fewer if the map ends first).
        /// </summary>
        public void TenThrow(int count)
        {
            MissCachedEvents();
            CachedTenResultList.Clear();
            for (int i = 0; i < count && LeftThrowTime > 0 && CurGridId < CurMap.Grids.Count; i++)
            {
                CachedTenResultList.Add(ThrowOnce(_random.Next(1, 7), false));
            }
            Save();
            Singleton<MessageManager>.Instance.CastEvent("Adventure", "TenThrow");
        }

        public int[] GetTenThrowNums()
        {
            return CachedTenResultList.ConvertAll(t => t.DiceNum).ToArray();
        }

        /// <summary>
        /// Spends a throw, walks diceNum grids (to the map's last at most) and settles the grid
        /// reached: its reward is paid, its event is cached (a single throw's first, where the
        /// window looks for it).
        /// </summary>
        private ThrowResult ThrowOnce(int diceNum, bool isSingle)
        {
            LeftThrowTime--;
            CheckRecover();
            ThrowTimeToday++;
            if (ThrowTimeToday == 10 && DragonBallNum < 7)
            {
                DragonBallNum++;
                Singleton<MessageManager>.Instance.CastEvent("Adventure", "GetDragonBall");
            }
            CurGridId = Math.Min(CurGridId + diceNum, CurMap.Grids.Count);
            ThrowResult result = new ThrowResult();
            result.DiceNum = diceNum;
            result.GridId = CurGridId;
            AdvGridType gridType = (AdvGridType)CurMap.Grids[CurGridId - 1];
            switch (gridType)
            {
                case AdvGridType.Diamond:
                    result.CachedReward = new CommonRewardData(CommonRewardType.Diamond, MonoSingleton<UniData>.Instance.AdvDiamondNum);
                    break;
                case AdvGridType.Double_Diamond:
                    result.CachedReward = new CommonRewardData(CommonRewardType.Diamond, MonoSingleton<UniData>.Instance.AdvDiamondNum * 2);
                    break;
                case AdvGridType.Chest:
                    result.CachedReward = DrawReward(MonoSingleton<LocalData>.Instance.AdvWinRewardDataList);
                    return result;
                case AdvGridType.Fight:
                case AdvGridType.Question:
                case AdvGridType.Businessman:
                case AdvGridType.Totem_HP:
                case AdvGridType.Totem_Attack:
                case AdvGridType.Totem_Hit:
                case AdvGridType.Totem_Dodge:
                case AdvGridType.Totem_Critical:
                case AdvGridType.Totem_Tenacity:
                    result.IsSpecial = true;
                    CachedEventList.Insert(isSingle ? 0 : CachedEventList.Count, CreateEvent(gridType));
                    return result;
                default:
                    return result;
            }
            RewardHelper.GetReward(result.CachedReward, RewardSourceType.Other);
            return result;
        }

        private CachedAdvEvent CreateEvent(AdvGridType gridType)
        {
            CachedAdvEvent advEvent = new CachedAdvEvent();
            advEvent.GridType = gridType;
            advEvent.Price = MonoSingleton<UniData>.Instance.AdvAutuWinPrice;
            if (gridType == AdvGridType.Question)
            {
                List<AdvQuestionData> questions = MonoSingleton<LocalData>.Instance.AdvQuestionDataList;
                advEvent.CachedQuestionInfo = new AdvQuestionInfo(questions[_random.Next(questions.Count)]);
            }
            return advEvent;
        }

        /// <summary>
        /// The events still waiting when the hero throws again are missed: playing them costs
        /// diamonds from then on.
        /// </summary>
        private void MissCachedEvents()
        {
            foreach (CachedAdvEvent advEvent in CachedEventList)
            {
                advEvent.NeedDiamond = true;
            }
        }

        /// <summary>
        /// At the map's last grid the hero goes on to the next map (after the last map, the first).
        /// </summary>
        public void CheckEnd()
        {
            if (CurGridId < CurMap.Grids.Count)
            {
                return;
            }
            List<AdventureMapData> maps = MonoSingleton<LocalData>.Instance.AdventureMapDataList;
            CurMapId = maps[(maps.IndexOf(CurMap) + 1) % maps.Count].ID;
            CurGridId = 1;
            Save();
            Singleton<MessageManager>.Instance.CastEvent("Adventure", "GotoNextMap");
        }

        public void BuyMissEvent(CachedAdvEvent advEvent)
        {
            User.Me.CurHero.Diamond -= advEvent.Price;
            User.Me.CurHero.SaveCommonData();
            advEvent.NeedDiamond = false;
            Save();
        }

        public void FinishEvent(CachedAdvEvent advEvent)
        {
            CachedEventList.Remove(advEvent);
            Save();
            Singleton<MessageManager>.Instance.CastEvent("Adventure", "RefreshCachedEvents");
        }

        /// <summary>The merchant robbed (or paid): a reward of the win table, paid.</summary>
        public CommonRewardData CheckBusinessRobReward()
        {
            return GiveReward(MonoSingleton<LocalData>.Instance.AdvWinRewardDataList);
        }

        /// <summary>
        /// The fight is won when the opponent's bar falls faster than the hero's (OpLoseRate above
        /// 1): a reward of the win table, else of the lose table, paid.
        /// </summary>
        public CommonRewardData CheckFightReward(FightResult result)
        {
            return GiveReward(result.OpLoseRate > 1f ? MonoSingleton<LocalData>.Instance.AdvWinRewardDataList : MonoSingleton<LocalData>.Instance.AdvLoseRewardDataList);
        }

        public CommonRewardData CheckQuestionReward(string answer, AdvQuestionInfo question)
        {
            return GiveReward(answer == question.RightAnswer ? MonoSingleton<LocalData>.Instance.AdvWinRewardDataList : MonoSingleton<LocalData>.Instance.AdvLoseRewardDataList);
        }

        private CommonRewardData GiveReward(List<AdvRewardData> table)
        {
            CommonRewardData reward = DrawReward(table);
            RewardHelper.GetReward(reward, RewardSourceType.Other);
            return reward;
        }

        private CommonRewardData DrawReward(List<AdvRewardData> table)
        {
            AdvRewardData row = table[_random.Next(table.Count)];
            return RewardHelper.GetCommonReward(row.RewardType, row.RewardId, row.Num);
        }

        /// <summary>Buys a full set of throws for NextRecoverCost diamonds (the caller checks).</summary>
        public void RecoverThrowTime()
        {
            User.Me.CurHero.Diamond -= NextRecoverCost;
            User.Me.CurHero.SaveCommonData();
            RecoverTimeToday++;
            Recovered();
        }

        /// <summary>Uses one recovery item (0x36) for a full set of throws.</summary>
        public void UseRecoverItem()
        {
            Singleton<ItemManager>.Instance.UseItem(RecoverItemId, 1);
            Recovered();
        }

        private void Recovered()
        {
            LeftThrowTime += MonoSingleton<UniData>.Instance.MaxThrowTime;
            CheckRecover();
            Save();
            Singleton<MessageManager>.Instance.CastEvent("Adventure", "RecoverThrowTime");
        }

        /// <summary>
        /// Below the maximum, the counter runs and each time it ends a throw comes back.
        /// </summary>
        private void CheckRecover()
        {
            if (IsThrowTimeFull)
            {
                ThrowCounter.Stop();
                return;
            }
            if (ThrowCounter.CurValue > 0f)
            {
                return;
            }
            ThrowCounter = TimeCounter.NewCounter(CounterTypeEnum.Down);
            ThrowCounter.SetValue(MonoSingleton<UniData>.Instance.ThrowRecoverSeconds);
            ThrowCounter.AddCounterEvent(0f, delegate
            {
                LeftThrowTime++;
                CheckRecover();
                Save();
                Singleton<MessageManager>.Instance.CastEvent("Adventure", "UpdateRecoverTime");
            }, true);
            ThrowCounter.Start();
        }

        public class AdventureSaveData
        {
            public int CurMapId;
            public int CurGridId;
            public int LeftThrowTime;
            public int ThrowTimeToday;
            public int RecoverTimeToday;
            public int DragonBallNum;
            public List<int> CachedEvents = new List<int>();
        }
    }
}
