using System;
using System.Collections.Generic;
using LitJson;

namespace IxdeZo.Data
{
    /// <summary>
    /// The main hub's timed reward: it can be claimed from NextRefreshTime on; the server grants the
    /// reward and sets the next time. Both the switch and the time come with the login data.
    /// </summary>
    public class OffLineRewardManager : Singleton<OffLineRewardManager>
    {
        public bool IsOfflineOpen;
        public DateTime NextRefreshTime;

        [SingletonData("InitEventListener")]
        public override void InitEventListener()
        {
            AccountManager.Instance.ServerDataEvent += HandleLoginOrRefreshEvent;
            MonoSingleton<ServerManager>.Instance.OnServerMessageEvent += OnServerMessage;
        }

        /// <summary>
        /// "isOfflineOpen" switches the reward on or off, and "offlineRewardTime" (a server
        /// timestamp) is when it can next be claimed; each keeps its value when absent.
        /// </summary>
        private void HandleLoginOrRefreshEvent(JsonData data)
        {
            if (data.ContainsKey("isOfflineOpen"))
            {
                IsOfflineOpen = bool.Parse(data["isOfflineOpen"].ToString());
            }
            if (data.ContainsKey("offlineRewardTime"))
            {
                NextRefreshTime = TimeHelper.TimeStampToDateTime(data["offlineRewardTime"].ToString());
            }
        }

        /// <summary>
        /// Asks the server for the reward once it is due; before that a tap does nothing.
        /// </summary>
        public void GetOfflineReward()
        {
            if (MonoSingleton<ServerManager>.Instance.CurrentServerTime < NextRefreshTime)
            {
                return;
            }
            JsonData jsonData = new JsonData();
            jsonData["HeroUUID"] = User.Me.CurHero.HeroUUID;
            MonoSingleton<ServerManager>.Instance.Send("getOfflineReward", jsonData, "getOfflineReward");
        }

        /// <summary>
        /// A successful reply carries "rewardList" (saved rewards: RewardType, RewardId, Value) and
        /// "offlineRewardTime"; a failed one carries "error".
        /// </summary>
        private void OnServerMessage(string eventName, JsonData data)
        {
            if (eventName != "getOfflineReward")
            {
                return;
            }
            if (bool.Parse(data["isSuccess"].ToString()))
            {
                List<CommonRewardData> rewardList = JsonHelper.JsonToClasses<CommonRewardSaveData>(data["rewardList"].ToJson()).ConvertAll(t => new CommonRewardData(t));
                RewardHelper.GetReward(rewardList, RewardSourceType.Other);
                NextRefreshTime = TimeHelper.TimeStampToDateTime(data["offlineRewardTime"].ToString());
                RewardHelper.ShowCommonRewardPopup(rewardList);
            }
            else
            {
                MessageHelper.ShowShortMessage(data["error"].ToString());
            }
        }
    }
}
