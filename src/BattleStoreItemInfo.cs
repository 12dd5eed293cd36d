using IxdeZo.Data;

/// <summary>
/// An item of the guild battle store (paid in soul coins): a guild store item made from a
/// GuildBattleStoreData row, sold out once bought MaxPurchaseTimes times since the last refresh.
/// </summary>
public class BattleStoreItemInfo : GuildStoreItemInfo
{
    public BattleStoreItemInfo(GuildBattleStoreData data)
        : base(new GuildStoreData { ID = data.ID, RewardType = data.RewardType, RewardID = data.RewardID, Value = data.Value, Price = data.Price, MaxPurchaseTimes = data.MaxPurchaseTimes })
    {
    }
}
