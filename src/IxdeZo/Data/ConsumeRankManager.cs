/*
 * Each ranking has its own timestamp. Ask compares that timestamp with the server clock.
 * OnServerMessage sets the timestamp only when a reply comes in, not when the request is sent.
 * InitEventListener has to be hooked to ServerManager before any reply can be read. The reward
 * lists come from a separate path, HandleServerActivityData, and do not depend on the ranking
 * replies.
 */
using LitJson;
using System;
using System.Collections.Generic;

namespace IxdeZo.Data
{
    /// <summary>
    /// The diamond spending rankings of this server (one cost) and of all servers (total cost), as
    /// PurchaseRankManager keeps the purchase ones: each is asked of the server at most every ten
    /// seconds, its reply fills the list and the hero's own place and amount, and
    /// "RefreshActivityData" is cast on "Activity". The rewards by place come with the activities'
    /// data.
    /// </summary>
    public class ConsumeRankManager : Singleton<ConsumeRankManager>
    {
        /// <summary>
        /// These stay at the default DateTime (year 1) until the first reply, and Ask reads any
        /// time before 1900 as never refreshed.
        /// </summary>
        private DateTime _lastOneCostRefreshTime;
        private DateTime _lastTotalCostRefreshTime;

        public List<BaseRankInfo> OneCostRankInfo = new List<BaseRankInfo>();
        public int MyOneCostPowerRank;
        public float MyOneCostNum;
        public List<RankRewardInfo> OneCostRankRewardInfo = new List<RankRewardInfo>();

        public List<BaseRankInfo> TotalCostRank = new List<BaseRankInfo>();
        public int MyTotalCostRank;
        public float MyTotalCostNum;
        public List<RankRewardInfo> TotalCostRewardInfo = new List<RankRewardInfo>();

        public void HandleServerActivityData(JsonData data)
        {
            JsonData rewards = data["rankRewards"];
            // Both reward lists are cleared before they are filled, so a second call replaces the
            // entries instead of appending to them.
            OneCostRankRewardInfo.Clear();
            TotalCostRewardInfo.Clear();
            JsonHelper.JsonToClasses<RankRewardData>(rewards["oneCost"].ToJson()).ForEach(t => OneCostRankRewardInfo.Add(new RankRewardInfo(t)));
            JsonHelper.JsonToClasses<RankRewardData>(rewards["allCost"].ToJson()).ForEach(t => TotalCostRewardInfo.Add(new RankRewardInfo(t)));
        }

        [SingletonData("InitEventListener")]
        public override void InitEventListener()
        {
            MonoSingleton<ServerManager>.Instance.OnServerMessageEvent += OnServerMessage;
        }

        public void OnServerMessage(string key, JsonData json)
        {
            // The two checks are separate ifs, and a key matches at most one of them.
            if (key == "getOneCostRank")
            {
                _lastOneCostRefreshTime = MonoSingleton<ServerManager>.Instance.CurrentServerTime;
                // The parse reads Value as a float and myRank as an int. If either field is not
                // numeric, the parse throws before ReadRank runs, so the old list is kept while
                // the timestamp is already updated.
                MyOneCostNum = float.Parse(json["Value"].ToString());
                MyOneCostPowerRank = int.Parse(json["myRank"].ToString());
                ReadRank(json["Rank"], OneCostRankInfo);
            }
            if (key == "getTotalCostRank")
            {
                _lastTotalCostRefreshTime = MonoSingleton<ServerManager>.Instance.CurrentServerTime;
                MyTotalCostNum = float.Parse(json["Value"].ToString());
                MyTotalCostRank = int.Parse(json["myRank"].ToString());
                ReadRank(json["Rank"], TotalCostRank);
            }
        }

        public void GetOneCostRank()
        {
            Ask("getOneCostRank", _lastOneCostRefreshTime);
        }

        public void GetTotalCostRank()
        {
            Ask("getTotalCostRank", _lastTotalCostRefreshTime);
        }

        private static void Ask(string eventName, DateTime lastRefreshTime)
        {
            // Say the last refresh was at 12:00:00. At 12:00:07 only 7 s have passed, which is
            // less than 10, so no request is sent and only the refresh event fires. At 12:00:10 a
            // new request goes out.
            if (lastRefreshTime < new DateTime(1900, 1, 1) || (MonoSingleton<ServerManager>.Instance.CurrentServerTime - lastRefreshTime).TotalSeconds >= 10.0)
            {
                JsonData jsonData = new JsonData();
                // The request carries only the current hero's UUID. The event name is passed again
                // as the third argument.
                jsonData["HeroUUID"] = User.Me.CurHero.HeroUUID;
                MonoSingleton<ServerManager>.Instance.Send(eventName, jsonData, eventName);
            }
            else
            {
                // With no request sent, listeners redraw from the lists already stored.
                Singleton<MessageManager>.Instance.CastEvent("Activity", "RefreshActivityData");
            }
        }

        /// <summary>
        /// Each line: "HeroUUID", "Name", "CurrentRank" and "CostValue".
        /// </summary>
        private static void ReadRank(JsonData list, List<BaseRankInfo> rank)
        {
            // The list is cleared so it holds only the latest reply's rows. CostValue is parsed as
            // an int, while the hero's own amount is a float.
            rank.Clear();
            foreach (JsonData item in list)
            {
                rank.Add(new BaseRankInfo(item["HeroUUID"].ToString(), item["Name"].ToString(), int.Parse(item["CurrentRank"].ToString()), int.Parse(item["CostValue"].ToString())));
            }
            // The event is cast after the list is filled, so listeners see the new rows.
            Singleton<MessageManager>.Instance.CastEvent("Activity", "RefreshActivityData");
        }
    }
}
