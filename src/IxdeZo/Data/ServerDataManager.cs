/*
 * Each method builds one JsonData payload from Json.GetJsonDataWithUUID, fills named fields and
 * passes it to ServerManager.Send under an event name. The save methods put whole lists or objects
 * through JsonHelper.Serialize. The two report methods, SendStoreResult and SendDrawingResult,
 * build their "rewards" field as a real JSON array through GetRewardsJson. The class keeps no
 * state, so calls can come in any order and do not depend on each other.
 */
using System.Collections.Generic;
using IxdeZo.Utils;
using LitJson;

namespace IxdeZo.Data
{
    /// <summary>
    /// The cloud save: sends the hero's save data to the server, each set under the event and the
    /// field names that the server hands it back with at login (e.g. "taskData" with "Achievement",
    /// "Daily" and "Chest"), lists as JSON text. Events that ServerManager caches go out at most once
    /// per interval, with the newest data.
    /// </summary>
    public class ServerDataManager : Singleton<ServerDataManager>
    {
        public void SaveTaskData(List<AchievementTaskSaveData> achievementList, List<DailyTaskSaveData> dailyList, List<ChestTaskSaveData> chestList)
        {
            JsonData data = Json.GetJsonDataWithUUID();
            // All three fields are set on every call, whatever the lists hold, so one send always
            // carries the full task state of all three kinds together.
            data["Achievement"] = JsonHelper.Serialize(achievementList);
            data["Daily"] = JsonHelper.Serialize(dailyList);
            data["Chest"] = JsonHelper.Serialize(chestList);
            MonoSingleton<ServerManager>.Instance.Send("taskData", data);
        }

        public void SaveHappySevenDayData(HappySevenDaySaveData commonData, List<HappySevenSaveData> taskList)
        {
            JsonData data = Json.GetJsonDataWithUUID();
            // The shared sign-up state is one serialized object, and the per-task states are a
            // serialized list, under separate fields.
            data["CommonHappyData"] = JsonHelper.Serialize(commonData);
            data["HappySevenData"] = JsonHelper.Serialize(taskList);
            MonoSingleton<ServerManager>.Instance.Send("happySeven", data);
        }

        public void SaveSevenDayDiamondData(List<SevenDayActivitySaveData> activityList)
        {
            JsonData data = Json.GetJsonDataWithUUID();
            data["PurchaseSevenDaily"] = JsonHelper.Serialize(activityList);
            MonoSingleton<ServerManager>.Instance.Send("purchaseSevenDaily", data);
        }

        public void SaveCommonStoreData(List<NormalStoreItemSaveData> storeList)
        {
            JsonData data = Json.GetJsonDataWithUUID();
            data["StoreItemData"] = JsonHelper.Serialize(storeList);
            MonoSingleton<ServerManager>.Instance.Send("commonStoreData", data);
        }

        public void SaveGuildStoreData(List<GuildStoreSaveData> storeList)
        {
            JsonData data = Json.GetJsonDataWithUUID();
            data["GuildStoreData"] = JsonHelper.Serialize(storeList);
            MonoSingleton<ServerManager>.Instance.Send("guildStoreData", data);
        }

        public void SaveBattleStoreData(List<GuildStoreSaveData> storeList)
        {
            JsonData data = Json.GetJsonDataWithUUID();
            // This takes the same GuildStoreSaveData list type as the guild store, but it goes
            // under its own field and event, so the two stores' records stay apart.
            data["BattleStoreData"] = JsonHelper.Serialize(storeList);
            MonoSingleton<ServerManager>.Instance.Send("battleStoreData", data);
        }

        public void SaveUpgradeData(UpgradeSaveData upgradeData)
        {
            JsonData data = Json.GetJsonDataWithUUID();
            data["UpgradeData"] = JsonHelper.Serialize(upgradeData);
            MonoSingleton<ServerManager>.Instance.Send("upgradeData", data);
        }

        public void SaveGuildData(GuildCommonSaveData guildData)
        {
            JsonData data = Json.GetJsonDataWithUUID();
            // Only the guild gold number goes into this payload; the other members of
            // GuildCommonSaveData are not sent here.
            data["guildGold"] = guildData.MyGuildGold;
            MonoSingleton<ServerManager>.Instance.Send("guildSaveData", data);
        }

        public void SaveGuildBossRewardData(GuildBossRewardSaveData rewardData)
        {
            JsonData data = Json.GetJsonDataWithUUID();
            // The rank record is assigned as it stands, while the two prize lists are serialized.
            // "killRewardRecord" also appears in the world boss save, but under a different event,
            // so the two do not overwrite each other.
            data["guildRankRewardRecord"] = rewardData.GuildRankPrizeRecord;
            data["totalDamageRewardRecord"] = JsonHelper.Serialize(rewardData.BossTotalDamagePrizeRecordList);
            data["killRewardRecord"] = JsonHelper.Serialize(rewardData.BossKillPrizeRecordList);
            MonoSingleton<ServerManager>.Instance.Send("guildBossSaveData", data);
        }

        public void SaveWorldBossData(WorldBossModuleSaveData bossData)
        {
            JsonData data = Json.GetJsonDataWithUUID();
            // The field named for courage essence is filled from MyCourageMedalNumber.
            data["myCourageEssence"] = bossData.MyCourageMedalNumber;
            data["killRewardRecord"] = JsonHelper.Serialize(bossData.BossKillPrizeRecordList);
            MonoSingleton<ServerManager>.Instance.Send("worldBossSaveData", data);
        }

        /// <summary>
        /// Reports a purchase in an in-game store: the store, the currency, what was bought, the
        /// price and the rewards given.
        /// </summary>
        public void SendStoreResult(string storeType, UsedItemType usedItemType, string itemName, int price, List<CommonRewardData> rewardList)
        {
            JsonData data = Json.GetJsonDataWithUUID();
            data["storeType"] = storeType;
            // The currency is sent as its enum name, e.g. "Diamond" for UsedItemType.Diamond,
            // rather than its number.
            data["usedItemType"] = usedItemType.ToString();
            data["itemName"] = itemName;
            data["price"] = price;
            // Unlike the save lists, the rewards go in as nested JSON objects instead of
            // serialized text.
            data["rewards"] = GetRewardsJson(rewardList);
            MonoSingleton<ServerManager>.Instance.Send("storeResult", data);
        }

        /// <summary>
        /// Reports the rewards of a draw (e.g. "RebornGift").
        /// </summary>
        public void SendDrawingResult(string drawingType, List<CommonRewardData> rewardList)
        {
            JsonData data = Json.GetJsonDataWithUUID();
            data["drawingType"] = drawingType;
            data["rewards"] = GetRewardsJson(rewardList);
            MonoSingleton<ServerManager>.Instance.Send("drawingResult", data);
        }

        private JsonData GetRewardsJson(List<CommonRewardData> rewardList)
        {
            JsonData rewards = new JsonData();
            // Setting the type up front makes the field an array even when rewardList is empty.
            rewards.SetJsonType(JsonType.Array);
            foreach (CommonRewardData reward in rewardList)
            {
                // Each reward adds its own GetJson object, in list order, so the array matches the
                // order in which the rewards were given.
                rewards.Add(reward.GetJson());
            }
            return rewards;
        }
    }
}
