using IxdeZo.Utils;
using LitJson;

namespace IxdeZo.AntiCheat
{
    /// <summary>
    /// Reports suspected cheating to the game server.
    /// </summary>
    public class AntiCheatManager : Singleton<AntiCheatManager>
    {
        /// <summary>
        /// Sends the suspicion (what was seen) as a "cheatSuspection" event.
        /// </summary>
        public void SendSuspection(string suspection)
        {
            JsonData data = Json.GetJsonDataWithUUID();
            data["suspection"] = suspection;
            MonoSingleton<ServerManager>.Instance.Send("cheatSuspection", data);
        }
    }
}
