using System.Collections.Generic;
using LitJson;

namespace IxdeZo.Data
{
    /// <summary>
    /// Knows which activities are open now, by their ActivityModel, and the details of each.
    /// </summary>
    public class EDActivityManager : Singleton<EDActivityManager>
    {
        public List<ActivityModel> OpenActivityModels = new List<ActivityModel>();

        public Dictionary<ActivityModel, ActivityInfo> AllActivityDic = new Dictionary<ActivityModel, ActivityInfo>();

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

        [SingletonData("InitEventListener")]
        public override void InitEventListener()
        {
            MonoSingleton<ServerManager>.Instance.OnServerMessageEvent += OnServerMessage;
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
        private void OnServerMessage(string eventName, JsonData data)
        {
            if (eventName != "changeCode")
            {
                return;
            }
            if (!bool.Parse(data["isSuccess"].ToString()))
            {
                MessageHelper.ShowShortMessage(data["error"].ToString());
                return;
            }
            List<CommonRewardData> rewardList = JsonHelper.JsonToClasses<CommonRewardSaveData>(data["rewardList"].ToJson()).ConvertAll(t => new CommonRewardData(t));
            RewardHelper.GetReward(rewardList, RewardSourceType.Other);
            RewardHelper.ShowCommonRewardPopup(rewardList);
        }
    }
}
