using System.Collections.Generic;
using LitJson;

namespace IxdeZo.Data
{
    /// <summary>
    /// The two turning plates of the activities. Their state and slots come with the activities'
    /// data ("plates"); a turn is drawn here, its prize given, and the turn sent to the server
    /// ("turnPlate"), whose reply is cast on "Data" as "GetPlateReward".
    /// </summary>
    public class TurnPlateManager : Singleton<TurnPlateManager>
    {
        public BossKillTurnPlate BossKillTurnPlate = new BossKillTurnPlate();
        public PriviDiamondTurnPlate PriviDiamondTurnPlate = new PriviDiamondTurnPlate();

        [SingletonData("InitEventListener")]
        public override void InitEventListener()
        {
            MonoSingleton<ServerManager>.Instance.OnServerMessageEvent += OnServerMessage;
        }

        /// <summary>
        /// "bossKill": BossKilledNum, CurAvailableTimes, Rewards; "diamond": TurnedTimes,
        /// MaxTurnTimes (by privilege level), Costs (by turns taken), Rewards. Each reward: Id,
        /// Weight and the saved reward.
        /// </summary>
        public void HandleServerActivityData(JsonData data)
        {
            JsonData bossKill = data["plates"]["bossKill"];
            BossKillTurnPlate.BossKilledNum = (int)bossKill["BossKilledNum"];
            BossKillTurnPlate.CurAvailableTimes = (int)bossKill["CurAvailableTimes"];
            BossKillTurnPlate.AllRewardInfo = ReadRewards(bossKill["Rewards"]);
            JsonData diamond = data["plates"]["diamond"];
            PriviDiamondTurnPlate.TurnedTimes = (int)diamond["TurnedTimes"];
            PriviDiamondTurnPlate.MaxTurnTimesList = JsonHelper.JsonToClasses<int>(diamond["MaxTurnTimes"].ToJson());
            PriviDiamondTurnPlate.CostList = JsonHelper.JsonToClasses<int>(diamond["Costs"].ToJson());
            PriviDiamondTurnPlate.CurrentRewardInfoList = ReadRewards(diamond["Rewards"]);
        }

        private static List<PlateRewardInfo> ReadRewards(JsonData rewards)
        {
            List<PlateRewardInfo> list = new List<PlateRewardInfo>();
            foreach (JsonData item in rewards)
            {
                list.Add(new PlateRewardInfo
                {
                    Id = (int)item["Id"],
                    Weight = (int)item["Weight"],
                    Reward = new CommonRewardData(JsonHelper.Deserialize<CommonRewardSaveData>(item["Reward"].ToJson()))
                });
            }
            return list;
        }

        /// <summary>
        /// Draws a slot by weight, gives its prize and tells the server.
        /// </summary>
        public PlateRewardInfo Turn(string plate, List<PlateRewardInfo> slots)
        {
            int total = 0;
            slots.ForEach(t => total += t.Weight);
            int draw = UnityEngine.Random.Range(0, total);
            PlateRewardInfo reward = slots[slots.Count - 1];
            foreach (PlateRewardInfo slot in slots)
            {
                if (draw < slot.Weight)
                {
                    reward = slot;
                    break;
                }
                draw -= slot.Weight;
            }
            RewardHelper.GetReward(reward.Reward, RewardSourceType.Activity);
            JsonData jsonData = new JsonData();
            jsonData["HeroUUID"] = User.Me.CurHero.HeroUUID;
            jsonData["Plate"] = plate;
            jsonData["Id"] = reward.Id;
            MonoSingleton<ServerManager>.Instance.Send("turnPlate", jsonData);
            return reward;
        }

        private void OnServerMessage(string eventName, JsonData data)
        {
            if (eventName == "turnPlate")
            {
                Singleton<MessageManager>.Instance.CastEvent("Data", "GetPlateReward");
            }
        }
    }
}
