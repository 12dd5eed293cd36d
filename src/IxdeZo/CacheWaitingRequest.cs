using System.Collections.Generic;
using LitJson;

namespace IxdeZo
{
    /// <summary>
    /// The last request that waits for a reply, kept so that it can be sent again when the
    /// connection has opened anew.
    /// </summary>
    public class CacheWaitingRequest
    {
        /// <summary>
        /// Requests that are not kept: a lost one is simply asked again by its caller.
        /// </summary>
        public static List<string> NoCachedEventList = new List<string> { "getServerStatus" };

        public string EventName;

        public JsonData Data;

        public string WaitEventName;

        public CacheWaitingRequest(string eventName, JsonData data, string waitEventName)
        {
            EventName = eventName;
            Data = data;
            WaitEventName = waitEventName;
        }

        public void Resend()
        {
            MonoSingleton<ServerManager>.Instance.Send(EventName, Data, WaitEventName);
        }
    }
}
