using LitJson;

namespace IxdeZo.Data
{
    /// <summary>
    /// The guild battle: the guild main window asks it for the battle's basic data.
    /// </summary>
    public class GuildBattleManager : Singleton<GuildBattleManager>
    {
        /// <summary>
        /// The hero's soul coins, the guild battle store's money.
        /// </summary>
        public int MySoulCoinNumber;

        public void GetGuildBattleBasicData()
        {
            JsonData data = new JsonData();
            data["myUUID"] = User.Me.CurHero.HeroUUID;
            MonoSingleton<ServerManager>.Instance.Send("getGuildBattleBasicData", data, "getGuildBattleBasicData");
        }
    }
}
