using LitJson;

namespace IxdeZo.Utils
{
    /// <summary>
    /// Builds the JSON data of requests to the game server.
    /// </summary>
    public static class Json
    {
        /// <summary>
        /// A new request body that holds the current hero's UUID under "myUUID".
        /// </summary>
        public static JsonData GetJsonDataWithUUID()
        {
            JsonData data = new JsonData();
            data["myUUID"] = User.Me.CurHero.HeroUUID;
            return data;
        }
    }
}
