using System;
using IxdeZo.Data;
using UnityEngine;

/// <summary>
/// The analytics log of the IxviVex SDK. The analytics service is not part of this build, so each
/// call only writes the event to the log.
/// </summary>
public static class IxviVexDataLog
{
    /// <summary>
    /// Why the player's resources changed.
    /// </summary>
    public enum ChangeType
    {
        HappySevenReward,
        MonthCardReward,
        UltraCardReward,
        MailReceive,
        StageReward,
        GuildBossKill,
        GuildBossReward,
    }

    /// <summary>
    /// Where a fight took place.
    /// </summary>
    public enum SceneType
    {
        Normal,
    }

    public static void LogStage(SceneType scene, string rewards, int stageId, float seconds)
    {
        Debug.Log("IxviVex LogStage: " + scene + ", " + rewards + ", " + stageId + ", " + seconds);
    }

    public static void LogR2Scene(int stageId)
    {
        Debug.Log("IxviVex LogR2Scene: " + stageId);
    }

    /// <summary>
    /// How an item was spent.
    /// </summary>
    public enum ItemConsumeType
    {
        GuildSend,
    }

    public enum MoneyType
    {
        Melten,
        Diamond,
    }

    /// <summary>
    /// What gold or diamonds were spent on.
    /// </summary>
    public enum ConsumeChangeType
    {
        Other,
        GuildStorePurchase,
        MakeEquip,
        BuyItem,
        RefreshPetDrawing,
        PetDrawingOne,
        PetDrawingTen,
        PetActivityDrawing,
    }

    public static void LogConsumeMoney(MoneyType type, int count, int left, ConsumeChangeType change, string detail)
    {
        Debug.Log("IxviVex LogConsumeMoney: " + type + ", " + count + ", " + left + ", " + change + ", " + detail);
    }

    public static void LogLoginOff(int type, int value)
    {
        Debug.Log("IxviVex LogLoginOff: " + type + ", " + value);
    }

    public static void LogItemProduce(int itemId, string itemName, int count, int total, RewardSourceType source, int produceType)
    {
        Debug.Log("IxviVex LogItemProduce: " + itemId + ", " + itemName + ", " + count + ", " + total + ", " + source + ", " + produceType);
    }

    public static void LogRecharge(string productName, int productCount, float money, int diamond, DateTime time, string currency, string orderId, string payType)
    {
        Debug.Log("IxviVex LogRecharge: " + productName + ", " + productCount + ", " + money + ", " + diamond + ", " + time + ", " + currency + ", " + orderId + ", " + payType);
    }
}
