using System;
using System.Collections.Generic;
using LitJson;

namespace IxdeZo.Data
{
    /// <summary>
    /// Knows which activities are open now, by their ActivityModel, and the details of each. The
    /// activities come with the hero's data ("activityList"); one is open from its BeginDate until
    /// its EndDate. A reward that is due is asked of the server ("getActivityReward").
    /// </summary>
    public class EDActivityManager : Singleton<EDActivityManager>
    {
        public List<ActivityModel> OpenActivityModels = new List<ActivityModel>();

        public Dictionary<ActivityModel, ActivityInfo> AllActivityDic = new Dictionary<ActivityModel, ActivityInfo>();

        /// <summary>
        /// Whether the hero has bought the develop fund, whose steps then give their rewards.
        /// </summary>
        public bool IsFundPurchase;

        /// <summary>
        /// The develop fund's price in diamonds: its activity's Para1.
        /// </summary>
        public int FundPrice
        {
            get { return int.Parse(GetActivity(ActivityModel.成长基金).Para1); }
        }

        [SingletonData("InitEventListener")]
        public override void InitEventListener()
        {
            AccountManager.Instance.ServerDataEvent += HandleLoginOrRefreshEvent;
            MonoSingleton<ServerManager>.Instance.OnServerMessageEvent += OnServerMessage;
        }

        public bool CheckActivityModel(ActivityModel model)
        {
            return OpenActivityModels.Contains(model);
        }

        /// <summary>
        /// The details of the activity, or null when it has none.
        /// </summary>
        public ActivityInfo GetActivity(ActivityModel model)
        {
            ActivityInfo activity;
            AllActivityDic.TryGetValue(model, out activity);
            return activity;
        }

        /// <summary>
        /// The activities' data ("activityData") holds "activityList", the rewards of the rankings'
        /// places ("rankRewards") and the plates ("plates"), which their managers read. Each activity:
        /// "Model" (its ActivityModel, by name or number), "BeginDate" and "EndDate" (server
        /// timestamps), "Para1", and "Details" (DetailId, DetailDes, TargetValue, CurrentValue,
        /// Status, RewardList of saved rewards).
        /// </summary>
        private void HandleLoginOrRefreshEvent(JsonData loginData)
        {
            if (!loginData.ContainsKey("activityData"))
            {
                return;
            }
            JsonData data = loginData["activityData"];
            EDTotalRankManager.Instance.HandleServerActivityData(data);
            ConsumeRankManager.Instance.HandleServerActivityData(data);
            TurnPlateManager.Instance.HandleServerActivityData(data);
            PurchaseRankManager.Instance.HandleServerActivityData(data);
            PetActivityManager.Instance.HandleServerActivityData(data);
            IsFundPurchase = data.ContainsKey("isFundPurchase") && (bool)data["isFundPurchase"];
            OpenActivityModels.Clear();
            AllActivityDic.Clear();
            DateTime now = MonoSingleton<ServerManager>.Instance.CurrentServerTime;
            foreach (JsonData item in data["activityList"])
            {
                ActivityInfo activity = new ActivityInfo();
                activity.Model = (ActivityModel)Enum.Parse(typeof(ActivityModel), item["Model"].ToString());
                activity.BeginDate = TimeHelper.TimeStampToDateTime(item["BeginDate"].ToString());
                activity.EndDate = TimeHelper.TimeStampToDateTime(item["EndDate"].ToString());
                activity.Para1 = item.ContainsKey("Para1") ? item["Para1"].ToString() : string.Empty;
                foreach (JsonData d in item["Details"])
                {
                    ActivityDetailInfo detail = activity.Model == ActivityModel.特权礼包 ? new PriviGiftDetailInfo(d) : new ActivityDetailInfo();
                    detail.Model = activity.Model;
                    detail.DetailId = (int)d["DetailId"];
                    detail.DetailDes = d["DetailDes"].ToString();
                    detail.TargetValue = (int)d["TargetValue"];
                    detail.CurrentValue = (int)d["CurrentValue"];
                    detail.Status = (ActivityDetailStatus)Enum.Parse(typeof(ActivityDetailStatus), d["Status"].ToString());
                    detail.RewardList = JsonHelper.JsonToClasses<CommonRewardSaveData>(d["RewardList"].ToJson()).ConvertAll(t => new CommonRewardData(t));
                    activity.DetailDic[detail.DetailId] = detail;
                }
                AllActivityDic[activity.Model] = activity;
                if (now >= activity.BeginDate && now < activity.EndDate)
                {
                    OpenActivityModels.Add(activity.Model);
                }
            }
        }

        /// <summary>
        /// Asks for a reward that is due. An activity that has ended closes instead; a develop
        /// fund step is refused while the fund is not bought.
        /// </summary>
        public void TryGetReward(ActivityDetailInfo detail)
        {
            if (detail.Status != ActivityDetailStatus.COMPLETE_BUT_NOT_RECEIVED)
            {
                return;
            }
            if (detail.Model == ActivityModel.成长基金 && !IsFundPurchase)
            {
                return;
            }
            if (MonoSingleton<ServerManager>.Instance.CurrentServerTime >= GetActivity(detail.Model).EndDate)
            {
                OpenActivityModels.Remove(detail.Model);
                MessageHelper.ShowShortMessage("This activity has ended.");
                Singleton<MessageManager>.Instance.CastEvent("Data", "ActivityEnd");
                return;
            }
            JsonData jsonData = new JsonData();
            jsonData["HeroUUID"] = User.Me.CurHero.HeroUUID;
            jsonData["Model"] = (int)detail.Model;
            jsonData["DetailId"] = detail.DetailId;
            MonoSingleton<ServerManager>.Instance.Send("getActivityReward", jsonData, "getActivityReward");
        }

        /// <summary>
        /// Buys the develop fund once, when the hero has its price in diamonds: the server is asked
        /// ("purchaseDevelopFund"), and its granted reply takes the price.
        /// </summary>
        public void PurchaseDevelopFund()
        {
            if (IsFundPurchase)
            {
                return;
            }
            if (User.Me.CurHero.Diamond < FundPrice)
            {
                MessageHelper.ShowShortMessage(LocalizationHelper.FormatString("LOCAL_CS_TEXT_OLD_62"));
                return;
            }
            JsonData jsonData = new JsonData();
            jsonData["HeroUUID"] = User.Me.CurHero.HeroUUID;
            MonoSingleton<ServerManager>.Instance.Send("purchaseDevelopFund", jsonData, "purchaseDevelopFund");
        }

        /// <summary>
        /// Buys the gift pack: the server is asked ("getPrivilegeGift"); its granted reply takes the
        /// price in diamonds and gives the pack's rewards.
        /// </summary>
        public void TryGetPrivilegeGiftReward(PriviGiftDetailInfo gift)
        {
            JsonData jsonData = new JsonData();
            jsonData["HeroUUID"] = User.Me.CurHero.HeroUUID;
            jsonData["DetailId"] = gift.DetailId;
            MonoSingleton<ServerManager>.Instance.Send("getPrivilegeGift", jsonData, "getPrivilegeGift");
        }

        /// <summary>
        /// A granted gift is paid and counted; one taken as often as it may be is done. The page
        /// shown redraws ("RefreshActivityData" on "Activity").
        /// </summary>
        private void HandlePrivilegeGift(JsonData data)
        {
            if (!bool.Parse(data["isSuccess"].ToString()))
            {
                MessageHelper.ShowShortMessage(data["error"].ToString());
                return;
            }
            PriviGiftDetailInfo gift = (PriviGiftDetailInfo)GetActivity(ActivityModel.特权礼包).DetailDic[int.Parse(data["DetailId"].ToString())];
            User.Me.CurHero.Diamond -= gift.Price;
            gift.ReceiveTimes++;
            if (gift.ReceiveTimes >= gift.AvailableTimes)
            {
                gift.Status = ActivityDetailStatus.RECEIVED;
            }
            RewardHelper.GetReward(gift.RewardList, RewardSourceType.Privilege);
            RewardHelper.ShowCommonRewardPopup(gift.RewardList);
            Singleton<MessageManager>.Instance.CastEvent("Data", "GetActivityReward");
            Singleton<MessageManager>.Instance.CastEvent("Activity", "RefreshActivityData");
        }

        /// <summary>
        /// Sends "changeCode" with the code to exchange for its rewards.
        /// </summary>
        public void SendChangeCode(string code)
        {
            JsonData jd = new JsonData();
            jd["HeroUUID"] = User.Me.CurHero.HeroUUID;
            jd["Code"] = code;
            MonoSingleton<ServerManager>.Instance.Send("changeCode", jd, "changeCode");
        }

        /// <summary>
        /// A successful "changeCode" reply carries "rewardList" (saved rewards), which go to the
        /// hero and are shown; a failed one carries "error".
        /// </summary>
        private void HandleChangeCode(JsonData data)
        {
            if (!bool.Parse(data["isSuccess"].ToString()))
            {
                MessageHelper.ShowShortMessage(data["error"].ToString());
                return;
            }
            List<CommonRewardData> rewardList = JsonHelper.JsonToClasses<CommonRewardSaveData>(data["rewardList"].ToJson()).ConvertAll(t => new CommonRewardData(t));
            RewardHelper.GetReward(rewardList, RewardSourceType.Other);
            RewardHelper.ShowCommonRewardPopup(rewardList);
        }

        /// <summary>
        /// A granted reward's reply names the step ("Model", "DetailId"); the hero gets that step's
        /// rewards. A refused one carries "error".
        /// </summary>
        private void OnServerMessage(string eventName, JsonData data)
        {
            if (eventName == "changeCode")
            {
                HandleChangeCode(data);
                return;
            }
            if (eventName == "getPrivilegeGift")
            {
                HandlePrivilegeGift(data);
            }
            if (eventName == "purchaseDevelopFund" && bool.Parse(data["isSuccess"].ToString()))
            {
                User.Me.CurHero.Diamond -= FundPrice;
                IsFundPurchase = true;
                Singleton<MessageManager>.Instance.CastEvent("Data", "PurchaseDevelopFund");
            }
            if (eventName != "getActivityReward")
            {
                return;
            }
            if (!bool.Parse(data["isSuccess"].ToString()))
            {
                MessageHelper.ShowShortMessage(data["error"].ToString());
                return;
            }
            ActivityModel model = (ActivityModel)Enum.Parse(typeof(ActivityModel), data["Model"].ToString());
            ActivityDetailInfo detail = GetActivity(model).DetailDic[int.Parse(data["DetailId"].ToString())];
            detail.Status = ActivityDetailStatus.FINISHED;
            RewardHelper.GetReward(detail.RewardList, RewardSourceType.Activity);
            RewardHelper.ShowCommonRewardPopup(detail.RewardList);
            Singleton<MessageManager>.Instance.CastEvent("Data", "GetActivityReward");
        }
    }
}
