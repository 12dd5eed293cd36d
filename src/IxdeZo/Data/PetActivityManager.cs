using System.Collections.Generic;
using LitJson;

namespace IxdeZo.Data
{
    /// <summary>
    /// The pet ranking activity (ActivityModel 宠物排行榜). Its state comes with the activities'
    /// data ("petActivity": TypeId, the page's version; Score; FreeTimes, the free single draws
    /// left; OncePrice and TencePrice in diamonds); the rewards of its places are the PetRank
    /// table's. A draw lands on the pet draw wheel and earns the activity's Para1 points each; the
    /// score completes the activity's steps (the page's chests), and the draw is sent to the
    /// server ("petActivityDrawing"). The ranking is asked of the server ("getPetActivityRank").
    /// </summary>
    public class PetActivityManager : Singleton<PetActivityManager>
    {
        public int ActivityTypeId;
        public int AllScore;
        public int FreeTimes;
        public int OncePrice;
        public int TencePrice;
        public int MyRank;
        public List<PetRankRewardInfo> RankRewardList = new List<PetRankRewardInfo>();
        public List<PetActivityRankInfo> PetActivityScoreRank = new List<PetActivityRankInfo>();

        public bool IsDrawingFree
        {
            get { return FreeTimes > 0; }
        }

        [SingletonData("Init")]
        public override void InitLocalData()
        {
            RankRewardList = MonoSingleton<LocalData>.Instance.PetRankList.ConvertAll(t => new PetRankRewardInfo(t));
        }

        [SingletonData("InitEventListener")]
        public override void InitEventListener()
        {
            MonoSingleton<ServerManager>.Instance.OnServerMessageEvent += OnServerMessage;
        }

        public void HandleServerActivityData(JsonData data)
        {
            if (!data.ContainsKey("petActivity"))
            {
                return;
            }
            JsonData pet = data["petActivity"];
            ActivityTypeId = (int)pet["TypeId"];
            AllScore = (int)pet["Score"];
            FreeTimes = (int)pet["FreeTimes"];
            OncePrice = (int)pet["OncePrice"];
            TencePrice = (int)pet["TencePrice"];
        }

        public void GetPetActivityRank()
        {
            JsonData jsonData = new JsonData();
            jsonData["HeroUUID"] = User.Me.CurHero.HeroUUID;
            MonoSingleton<ServerManager>.Instance.Send("getPetActivityRank", jsonData, "getPetActivityRank");
        }

        public void PurchaseOnce()
        {
            if (IsDrawingFree)
            {
                FreeTimes--;
            }
            else if (!RewardHelper.IsCostAvailable(UsedItemType.Diamond, OncePrice, LocalizationHelper.FormatString("LOCAL_CS_TEXT_OLD_62"), IxviVexDataLog.ConsumeChangeType.PetActivityDrawing))
            {
                return;
            }
            Draw(1, RewardSourceType.ActivityOnce);
        }

        public void PurchaseTence()
        {
            if (RewardHelper.IsCostAvailable(UsedItemType.Diamond, TencePrice, LocalizationHelper.FormatString("LOCAL_CS_TEXT_OLD_62"), IxviVexDataLog.ConsumeChangeType.PetActivityDrawing))
            {
                Draw(10, RewardSourceType.ActivityTence);
            }
        }

        private void Draw(int times, RewardSourceType source)
        {
            List<CommonRewardData> rewards = new List<CommonRewardData>();
            for (int i = 0; i < times; i++)
            {
                rewards.Add(Singleton<PetDrawingManager>.Instance.Draw(source).Reward);
            }
            ActivityInfo activity = Singleton<EDActivityManager>.Instance.GetActivity(ActivityModel.宠物排行榜);
            AllScore += times * int.Parse(activity.Para1);
            foreach (ActivityDetailInfo detail in activity.DetailDic.Values)
            {
                detail.CurrentValue = AllScore;
                if (detail.Status == ActivityDetailStatus.NOT_COMPLETE && AllScore >= detail.TargetValue)
                {
                    detail.Status = ActivityDetailStatus.COMPLETE_BUT_NOT_RECEIVED;
                }
            }
            RewardHelper.ShowCommonRewardPopup(rewards);
            JsonData jsonData = new JsonData();
            jsonData["HeroUUID"] = User.Me.CurHero.HeroUUID;
            jsonData["Times"] = times;
            jsonData["Score"] = AllScore;
            MonoSingleton<ServerManager>.Instance.Send("petActivityDrawing", jsonData);
            Singleton<MessageManager>.Instance.CastEvent("Data", "PetActivityChest");
        }

        /// <summary>
        /// The ranking's reply carries "myRank" and "rankList" (Rank, Name, Score).
        /// </summary>
        private void OnServerMessage(string eventName, JsonData data)
        {
            if (eventName != "getPetActivityRank")
            {
                return;
            }
            MyRank = (int)data["myRank"];
            PetActivityScoreRank.Clear();
            foreach (JsonData item in data["rankList"])
            {
                PetActivityScoreRank.Add(new PetActivityRankInfo { Rank = (int)item["Rank"], Name = item["Name"].ToString(), Score = (int)item["Score"] });
            }
            Singleton<MessageManager>.Instance.CastEvent("Data", "getPetActivityRank");
        }
    }
}
