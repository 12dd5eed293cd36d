/*
 * Keeps the client's arena state and exchanges JSON messages with the server for it. Public
 * request methods send keyed messages, and OnServerMessage routes each reply by the same key to a
 * private handler. Each handler parses the reply into the opponent, rank or record lists or the
 * current hero's rank fields, then casts a "Data" event and often opens a window. Damage values
 * cast on the "Data" channel are summed in tempPvpAccount between a duel's start and end and go
 * out with the end request. InitEventListener must run before replies can be handled, and
 * InitNewHeroData resets every field for a new hero.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using LitJson;
using IxdeZo.Stage;
using FensaVel.UI;
using System.Diagnostics;
using Debug = UnityEngine.Debug;
using Object = UnityEngine.Object;
using XLua;
namespace IxdeZo.Data
{
    /// <summary>
    /// The XLua attributes let Lua call this class and allow hotfix patching of its methods.
    /// </summary>
    [LuaCallCSharp]
    [Hotfix]
    public class PvpManager : Singleton<PvpManager>
    {
        private delegate void HandleServerCallBackDelegate(JsonData data);

        private HandleServerCallBackDelegate HandleServerCallBack;
        /// <summary>
        /// Damage total for the current duel; it is zeroed when a duel starts and again when the
        /// end reply arrives.
        /// </summary>
        private float tempPvpAccount=0;
        /// <summary>
        /// Server time of the last rank reply; DateTime.MinValue means the ranks were never
        /// fetched, so GetPvpRank must ask the server.
        /// </summary>
        public DateTime PvpRankTime
        {
            get;
            set;
        }
        /// <summary>
        /// Rebuilt from scratch by the enter and refresh replies, so it only ever holds the latest
        /// list.
        /// </summary>
        public List<PvpSimpleInfo> OpponentList=new List<PvpSimpleInfo>();
        public List<PvpSimpleInfo> RankList=new List<PvpSimpleInfo>();
        private PvpHeroInfo currentOpponent;

        public List<PvpRecordInfo> RecordList=new List<PvpRecordInfo>();
        private int rankRewardDiamond;
        private int rankRewardHonour;

        public void Register(string type)
        {
            // InitEventListener passes "Data", so EventHandler also receives every key this class
            // casts on that channel.
            Singleton<MessageManager>.Instance.AddListener(EventHandler, type);
        }

        public void Obsolete()
        {
        }
        public void EventHandler(string key, Hashtable hash)
        {
            // Only the damage key is handled, and other Data events fall through. The value is
            // unboxed as float, so a boxed int or double would throw InvalidCastException.
            if (key== "PvpDamageAccount") 
            {
                tempPvpAccount += (float)hash["newValue"];
                Debug.Log(tempPvpAccount.ToString());
            }
        }

        public PvpHeroInfo CurrentOpponent
        {
            get { return currentOpponent; }
            private set { currentOpponent = value; }
        }


        public int RankRewardDiamond
        {
            get { return rankRewardDiamond; }
            set { rankRewardDiamond = value; }
        }

        public int RankReawerdHonour
        {
            get { return rankRewardHonour; }
            set { rankRewardHonour = value; }
        }
        /// <summary>
        /// Leaving PvpRankTime at MinValue makes the next GetPvpRank request fresh ranks instead of
        /// serving the cache.
        /// </summary>
        [SingletonData("NewHeroData")]
        public override void InitNewHeroData()
        {
            OpponentList.Clear();
            RankList.Clear();
            CurrentOpponent = null;
            RecordList.Clear();
            RankRewardDiamond = 0;
            RankReawerdHonour = 0;
            PvpRankTime = DateTime.MinValue;
        }
        [SingletonData("InitEventListener")]
        public override void InitEventListener()
        {
            // Each call adds another subscription and none is removed here, so this must run once
            // or every reply is handled more than once.
            MonoSingleton<ServerManager>.Instance.OnServerMessageEvent += OnServerMessage;

            Singleton<AccountManager>.Instance.ServerDataEvent += HandleLoginOrRefreshEvent;

            Register("Data");
        }

        /// <summary>
        /// Each key matches at most one branch; unknown keys are ignored.
        /// </summary>
        public void OnServerMessage(string key, JsonData json)
        {
            if (key == "enterPvp")
            {
                HandlerEnterPvp(json);
            }
            if (key == "refreshBattleList")
            {
                HandlerRefreshPvpList(json);
            }
            if (key == "chooseOpponent")
            {
                HandlerStartPvp(json);
            }
            if (key == "endPvp")
            {
                HandlerEndPvp(json);
            }
            if (key == "getPvpRank")
            {
                HandlerPvpRank(json);
            }
            if (key == "getBattleRecord")
            {
                HandlerPvpRecord(json);
            }
        }

        /// <summary>
        /// Login or refresh data carries the hero's current and top rank, and only those two fields
        /// are copied.
        /// </summary>
        public void HandleLoginOrRefreshEvent(JsonData json)
        {         
            MyPvpInfoHandler(json);
        }
        public void EnterPvp()
        {
            JsonData jd = new JsonData();
            jd["myUUID"] = User.Me.CurHero.HeroUUID;
            MonoSingleton<ServerManager>.Instance.Send("enterPvp", jd, "enterPvp");

        }

        public void RefreshPvpList()
        {
            JsonData jd = new JsonData();
            jd["myUUID"] = User.Me.CurHero.HeroUUID;
            MonoSingleton<ServerManager>.Instance.Send("refreshBattleList", jd, "refreshBattleList");
        }
        public void StartPvp(PvpSimpleInfo opponentInfo)
        {
            // The remaining daily tries, cast to int, must be above zero; otherwise a localized
            // short message is shown and nothing is sent.
            if ((int)Singleton<DailyDataManager>.Instance.LeftPvpRushTime>0)
            {
                JsonData jd = new JsonData();
                jd["myUUID"] = User.Me.CurHero.HeroUUID;
                jd["opponentUUID"] = opponentInfo.HeroUUID;
                MonoSingleton<ServerManager>.Instance.Send("chooseOpponent", jd, "chooseOpponent");
            }
            else
            {
                MessageHelper.ShowShortMessage(LocalizationHelper.FormatString("LOCAL_TEXT_CS_319"));
            }
        }
        public void EndPvp(PvpHeroInfo opponent, bool isWin)
        {
            // The daily try count is lowered locally when the end request goes out, before any
            // reply.
            Singleton<DailyDataManager>.Instance.LeftPvpRushTime--;
            JsonData jd = new JsonData();
            jd["myUUID"] = User.Me.CurHero.HeroUUID;
            jd["opponentUUID"] = opponent.HeroUUID;
            jd["isWin"] = isWin;
            // Damage is reported only while the activity model 竞技场伤害 is active, and 0 is sent
            // otherwise. The cast truncates, so a total of 1234.7 is sent as 1234.
            if (Singleton<EDActivityManager>.Instance.CheckActivityModel(ActivityModel.竞技场伤害))
            {               
                jd["PvpAccount"] =(int) tempPvpAccount;
            }
            else
                jd["PvpAccount"] = 0;
            MonoSingleton<ServerManager>.Instance.Send("endPvp", jd, "endPvp");
        }

        public void GetPvpRecord()
        {

            JsonData jd = new JsonData();
            jd["myUUID"] = User.Me.CurHero.HeroUUID;
            MonoSingleton<ServerManager>.Instance.Send("getBattleRecord", jd, "getBattleRecord");
        }

        public void GetPvpRank()
        {
            // A one-minute cache. With PvpRankTime at 10:00:00 and server time at 10:00:40,
            // TotalMinutes is about 0.67, so no request is sent. Any time before 1900, including
            // MinValue, always forces a request.
            if (PvpRankTime<new DateTime(1900,1,1)||(MonoSingleton<ServerManager>.Instance.CurrentServerTime-PvpRankTime).TotalMinutes>=1)
            {
                JsonData jd = new JsonData();
                jd["HeroUUID"] = User.Me.CurHero.HeroUUID;
                MonoSingleton<ServerManager>.Instance.Send("getPvpRank", jd, "getPvpRank");
            }
            else
            {
                // Re-casting the reply event lets listeners read the unchanged RankList as if new
                // data had arrived.
                Singleton<MessageManager>.Instance.CastEvent("Data", "getPvpRank");
            }
        }

        /// <summary>
        /// Rewards and ranks are set before the event is cast, so listeners see them, and the
        /// window opens last. Opponents are built with PvpSimpleInfo's JSON constructor, unlike the
        /// rank list. int.Parse throws FormatException if a value's text is not an integer.
        /// </summary>
        private void HandlerEnterPvp(JsonData data)
        {
            OpponentList.Clear();
            JsonData jd = data["dailyReward"];
            RankRewardDiamond = int.Parse(jd["rewardDiamond"].ToString());
            RankReawerdHonour = int.Parse(jd["rewardHonour"].ToString());
            User.Me.CurHero.CurrentPvpRank = int.Parse(data["currentPvpRank"].ToString());
            User.Me.CurHero.TopPvpRank = int.Parse(data["topPvpRank"].ToString());
            JsonData jd1 = data["battleList"];
            for (int i = 0; i < jd1.Count; i++)
            {
                PvpSimpleInfo info = new PvpSimpleInfo(jd1[i]);
                OpponentList.Add(info);
            }

            Singleton<MessageManager>.Instance.CastEvent("Data", "enterPvp");

            Singleton<MMUIManager>.Instance.OpenWindow("PvpWindow");
        }

        /// <summary>
        /// Replaces the opponent list with the reply's battleList and casts "refreshPvpList".
        /// Rewards and ranks are not touched.
        /// </summary>
        private void HandlerRefreshPvpList(JsonData data)
        {
            OpponentList.Clear();
            JsonData jsonData = data["battleList"];
            for (int i = 0; i < jsonData.Count; i++)
            {
                PvpSimpleInfo info = new PvpSimpleInfo(jsonData[i]);
                OpponentList.Add(info);
            }

            Singleton<MessageManager>.Instance.CastEvent("Data", "refreshPvpList");
        }

        void MyPvpInfoHandler(JsonData data)
        {
            User.Me.CurHero.CurrentPvpRank = int.Parse(data["currentPvpRank"].ToString());
            User.Me.CurHero.TopPvpRank = int.Parse(data["topPvpRank"].ToString());

        }
        void HandlerStartPvp(JsonData data)
        {
            // The flag is read through its text; when it is false, the server's error string is
            // shown as is.
            var isSuccess = bool.Parse(data["isSuccess"].ToString());
            if (isSuccess)
            {
                // The opponent starts as a copy of the local template hero of the same HeroType,
                // with the server's stats then applied by RefreshPVPData. An unknown HeroType name
                // or a missing template throws and lands in the catch block.
                try
                {
                    var opponent = data["opponent"];
                    var type = (HeroType)Enum.Parse(typeof(HeroType), opponent["HeroType"].ToString());
                    var hero = Singleton<HeroManager>.Instance.HeroTypeDic[type].GetCopy();
                    PvpHeroInfo pvpHero = new PvpHeroInfo(hero);
                    pvpHero.RefreshPVPData(opponent);

                    CurrentOpponent = pvpHero;
                    IxdeZo.Utils.Singleton<StageShell>.Instance.StartPVPFight();

                    // The damage total resets at duel start, so only damage cast after this point
                    // is sent by EndPvp.
                    tempPvpAccount = 0;
                    Singleton<MMUIManager>.Instance.OpenWindow("FightWindow");
                    Singleton<MessageManager>.Instance.CastEvent("Data", "startPvp");

                    var oppondent = data["opponent"];
                    var oppondnetUUID = oppondent["HeroUUID"].ToString();

                    JsonData jd = new JsonData();
                    jd["myUUID"] = User.Me.CurHero.HeroUUID;
                    jd["opponentUUID"] = oppondnetUUID;
                    MonoSingleton<ServerManager>.Instance.Send("exceptionPvp", jd);

                }
                catch (Exception)
                {
                    // The catch path only reports both UUIDs with exceptionPvp; it does not change
                    // CurrentOpponent, open the fight window or cast startPvp.
                    var oppondent = data["opponent"];
                    var oppondnetUUID = oppondent["HeroUUID"].ToString();

                    JsonData jd = new JsonData();
                    jd["myUUID"] = User.Me.CurHero.HeroUUID;
                    jd["opponentUUID"] = oppondnetUUID;
                    MonoSingleton<ServerManager>.Instance.Send("exceptionPvp", jd);
                }
            }
            else
            {
                MessageHelper.ShowShortMessage(data["error"].ToString());
            }

        }

        void HandlerEndPvp(JsonData data)
        {
            // topRankDiamond only decides the popup and fills tData, while the stored
            // RankRewardDiamond comes from rewardDiamond.
            int currentRank = int.Parse(data["currentRank"].ToString());
            int rewardDiamond = int.Parse(data["topRankDiamond"].ToString());
            bool isWin = bool.Parse(data["isWin"].ToString());
            // Measured against the stored top rank. With TopPvpRank 50 and currentRank 42 the
            // delta is 8. TopPvpRank itself is not updated here, so OldRank keeps the value from
            // before this reply.
            int rankingNudge = User.Me.CurHero.TopPvpRank - currentRank;

            RankReawerdHonour = int.Parse(data["rewardHonour"].ToString());
            RankRewardDiamond = int.Parse(data["rewardDiamond"].ToString());
            topRankData tData = new topRankData();
            tData.CurrentRank = currentRank;
            tData.RewardDiamond = rewardDiamond;
            tData.OldRank = User.Me.CurHero.TopPvpRank;
            tData.RankDelta = rankingNudge;
            User.Me.CurHero.CurrentPvpRank = currentRank;
            tempPvpAccount = 0;
            // A win with a positive top-rank bonus shows the top-rank popup; any other result
            // shows the result popup with the win flag. Both open after a 0.5 second delay, so the
            // events below are cast first.
            if (isWin && rewardDiamond > 0)
            {
                TimeHelper.StartDelayAction(() =>
                {
                    Singleton<MMUIManager>.Instance.OpenWindow("TopPvpRankPopup", MMUIHelper.Hash(new object[] { "topRankData", tData }));
                }, 0.5f);
            }
            else
            {
                TimeHelper.StartDelayAction(() =>
                {
                    Singleton<MMUIManager>.Instance.OpenWindow("PvpResultPopup", MMUIHelper.Hash(new object[] {"topRankData",tData, "isWin", isWin }));
                }, 0.5f);
            }
            // Reports the duel outcome to the analytics manager.
            if (isWin)
            {
                DataAnalysisManager.SharedInstance.OnPVPCompleted();
            }
            else
            {
                DataAnalysisManager.SharedInstance.OnPVPFailed();
            }
            // "Data" notifies data listeners (DuelNum counts the duel for the tasks), and "Stage"
            // with PvpClear goes to stage listeners.
            Singleton<MessageManager>.Instance.CastEvent("Data", "DuelNum", MMUIHelper.Hash("newValue", 1));
            Singleton<MessageManager>.Instance.CastEvent("Data", "endPvp");
            Singleton<MessageManager>.Instance.CastEvent("Stage", "PvpClear");
        }

        void HandlerPvpRecord(JsonData data)
        {
            var jsonData = data["pvpRecord"];
            // Only an array replaces RecordList. Any other JSON type keeps the old list and logs
            // an error, and no event is cast and no popup opens.
            if (jsonData.GetJsonType() == JsonType.Array)
            {
                RecordList.Clear();
                for (int i = 0; i < jsonData.Count; i++)
                {

                    var jData = jsonData[i];
                    var record = CreatePvpRecordInfo(jData);
                    RecordList.Add(record);
                }
                Singleton<MessageManager>.Instance.CastEvent("Data", "getPvpRecord");
                Singleton<MMUIManager>.Instance.OpenWindow("PvpRecordPopup");
            }
            else
            {
                Debug.LogError("Invalid jsonArray data when refresh recommend friend request");
            }
        }

        void HandlerPvpRank(JsonData data)
        {
            var jsonData = data["pvpRank"];
            User.Me.CurHero.CurrentPvpRank = int.Parse(data["myRank"].ToString());
            // The time and rank are stored before the array check, so even a non-array reply
            // starts the one-minute cache and leaves RankList as it was.
            PvpRankTime = MonoSingleton<ServerManager>.Instance.CurrentServerTime;
            if (jsonData.GetJsonType() == JsonType.Array)
            {
                RankList.Clear();
                for (int i = 0; i < jsonData.Count; i++)
                {

                    var jData = jsonData[i];
                    var record = CreateSimplePvpInfo(jData);
                    RankList.Add(record);
                }
                Singleton<MessageManager>.Instance.CastEvent("Data", "getPvpRank");
            }
            else
            {
                Debug.LogError("Invalid jsonArray data when refresh recommend friend request");
            }
        }

        /// <summary>
        /// Parses a rank entry. The required fields are read without checks, and int.Parse or
        /// Enum.Parse throws on bad text. UpgradeLevel, CardType and Privilege are optional and
        /// default to 0.
        /// </summary>
        PvpSimpleInfo CreateSimplePvpInfo(JsonData data)
        {
            var heroUuuid = data["HeroUUID"].ToString();
            var displayName = data["Name"].ToString();
            var level = int.Parse(data["CurLevel"].ToString());
            var type = (HeroType)Enum.Parse(typeof(HeroType), data["HeroType"].ToString());
            var power = int.Parse(data["Power"].ToString());
            var rank = int.Parse(data["PvpRank"].ToString());
            int upgradeLevel = 0;
            // JsonData is checked through its IDictionary view so that a missing optional key is
            // detected before it is read.
            if (((IDictionary)data).Contains("UpgradeLevel"))
            {
                upgradeLevel = int.Parse(data["UpgradeLevel"].ToString());
            }
            int cardType = 0;
            if (((IDictionary)data).Contains("CardType"))
            {
                cardType = int.Parse(data["CardType"].ToString());
            }
            int privilege = 0;
            if (((IDictionary)data).Contains("Privilege"))
            {
                privilege = int.Parse(data["Privilege"].ToString());
            }
            int maxStage = int.Parse(data["CurMaxStage"].ToString());
            int bonusScore = int.Parse(data["BonusScore"].ToString());
            PvpSimpleInfo heroInfo = new PvpSimpleInfo(heroUuuid, power,displayName, type, level, rank, cardType, privilege, upgradeLevel, maxStage,bonusScore);
            return heroInfo;
        }

        /// <summary>
        /// Follows the same parsing rules as CreateSimplePvpInfo, adding the win flag, meet time
        /// and rank change. Rank, stage and bonus score are not read here.
        /// </summary>
        PvpRecordInfo CreatePvpRecordInfo(JsonData data)
        {
            var heroUuuid = data["HeroUUID"].ToString();
            var displayName = data["Name"].ToString();
            var level = int.Parse(data["CurLevel"].ToString());
            var type = (HeroType)Enum.Parse(typeof(HeroType), data["HeroType"].ToString());
            var power = int.Parse(data["Power"].ToString());

            var isWin = bool.Parse(data["IsWin"].ToString());
            // DateTime.Parse reads the time text with the current culture's rules and throws
            // FormatException if it cannot parse it.
            var metTime = DateTime.Parse(data["PvpMeetTime"].ToString());
            var rankDelta = int.Parse(data["RankDelta"].ToString());
            int upgradeLevel = 0;
            if (((IDictionary)data).Contains("UpgradeLevel"))
            {
                upgradeLevel = int.Parse(data["UpgradeLevel"].ToString());
            }
            int cardType = 0;
            if (((IDictionary)data).Contains("CardType"))
            {
                cardType = int.Parse(data["CardType"].ToString());
            }
            int privilege = 0;
            if (((IDictionary)data).Contains("Privilege"))
            {
                privilege = int.Parse(data["Privilege"].ToString());
            }
            PvpRecordInfo recordInfo = new PvpRecordInfo(heroUuuid, power, displayName, type, level,
                metTime, isWin, rankDelta, cardType, privilege, upgradeLevel);
            return recordInfo;
        }
    }
}
