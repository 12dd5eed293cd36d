using IxdeZo.Utils;
using LitJson;
using UnityEngine;

namespace IxdeZo.Data
{
    /// <summary>
    /// The player's account on the game server: its requests (create a hero, change the name) and
    /// the hero data that the server's login, createHero, selectHero and refresh replies carry,
    /// handed on to the managers through ServerDataEvent and ResetEvent.
    /// </summary>
    public class AccountManager : Singleton<AccountManager>
    {
        public delegate void ServerDataEventHandler(JsonData data);

        public delegate void ResetEventHandler(JsonData data);

        /// <summary>
        /// Raised with the data of each login, createHero, selectHero and refresh reply.
        /// </summary>
        public event ServerDataEventHandler ServerDataEvent;

        /// <summary>
        /// Raised after ServerDataEvent with the same data when the reply carries the daily reset
        /// flag "needRefreshCommonData", which the handlers read.
        /// </summary>
        public event ResetEventHandler ResetEvent;

        public string DeviceId
        {
            get { return SystemInfo.deviceUniqueIdentifier; }
        }

        [SingletonData("InitEventListener")]
        public override void InitEventListener()
        {
            MonoSingleton<ServerManager>.Instance.OnServerMessageEvent += OnServerMessage;
        }

        private void OnServerMessage(string eventName, JsonData data)
        {
            if (eventName != "login" && eventName != "createHero" && eventName != "selectHero" && eventName != "refresh")
            {
                return;
            }
            if (ServerDataEvent != null)
            {
                ServerDataEvent(data);
            }
            if (ResetEvent != null && data.ContainsKey("needRefreshCommonData"))
            {
                ResetEvent(data);
            }
        }

        /// <summary>
        /// Goes on with the step that waits ("CreateHero" when creating a hero, "SelectHero"
        /// otherwise) by casting it on "WaitingEvent", unless a request to the server is still
        /// waiting for its answer.
        /// </summary>
        public void CheckWaitingStatus(bool isCreateHero)
        {
            if (MonoSingleton<ServerManager>.Instance.IsWaiting)
            {
                return;
            }
            Singleton<MessageManager>.Instance.CastEvent("WaitingEvent", isCreateHero ? "CreateHero" : "SelectHero");
        }

        public void CreateHero(HeroType heroType, string heroName)
        {
            JsonData data = new JsonData();
            data["HeroType"] = heroType.ToString();
            data["Name"] = heroName;
            MonoSingleton<ServerManager>.Instance.Send("createHero", data, "createHero");
        }

        public void AskForChangeName(string newName)
        {
            JsonData data = Json.GetJsonDataWithUUID();
            data["Name"] = newName;
            MonoSingleton<ServerManager>.Instance.Send("changeName", data, "changeName");
        }
    }
}
