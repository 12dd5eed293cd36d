using FensaVel.UI;
using IxdeZo.Utils;
using LitJson;
using UnityEngine;

namespace IxdeZo.Data
{
    /// <summary>
    /// The player's account on the game server: its requests (log in, create or choose a hero,
    /// change the name) and the server's replies to them; the hero data that a reply carries goes
    /// on to the managers through ServerDataEvent and ResetEvent.
    /// </summary>
    public class AccountManager : Singleton<AccountManager>
    {
        public delegate void ServerDataEventHandler(JsonData data);

        public delegate void ResetEventHandler(JsonData data);

        /// <summary>
        /// Raised with the data of each reply that carries the hero's data (createHero, selectHero,
        /// refresh).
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

        /// <summary>
        /// The login reply lists the account's heroes: with none the player creates one, else
        /// chooses one. The createHero and selectHero replies enter their hero into the game; a
        /// refresh reply hands the hero's data on again; a changeName reply renames the hero.
        /// </summary>
        private void OnServerMessage(string eventName, JsonData data)
        {
            switch (eventName)
            {
                case "login":
                    User.Me.HeroBaseList.Clear();
                    for (int i = 0; i < data["heroList"].Count; i++)
                    {
                        User.Me.HeroBaseList.Add(new HeroInfo(data["heroList"][i]));
                    }
                    Singleton<MMUIManager>.Instance.OpenWindow(User.Me.HeroBaseList.Count == 0 ? "CreateHeroWindow" : "SelectHeroWindow");
                    break;
                case "createHero":
                case "selectHero":
                    MonoSingleton<GameManager>.Instance.EnterGame(data, eventName == "createHero");
                    break;
                case "refresh":
                    RaiseServerData(data);
                    break;
                case "changeName":
                    // The server takes the price in diamonds and answers with the new name.
                    User.Me.CurHero.UserHeroName = data["Name"].ToString();
                    User.Me.CurHero.Diamond -= Singleton<CommonData>.Instance.ChangeNamePrice;
                    User.Me.CurHero.SaveCommonData();
                    Singleton<MessageManager>.Instance.CastEvent("Data", "ChangeName");
                    break;
            }
        }

        /// <summary>
        /// Hands the hero's data of a reply to the managers: ServerDataEvent, then ResetEvent when
        /// the reply carries the daily reset flag "needRefreshCommonData".
        /// </summary>
        public void RaiseServerData(JsonData data)
        {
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
        /// Logs the signed-in account into the current district's server.
        /// </summary>
        public void Login()
        {
            JsonData data = new JsonData();
            data["deviceId"] = DeviceId;
            data["sdkUserName"] = MMSDKBrige.SDKUserName;
            data["districtId"] = DistrictManager.CurDistrict.DisId;
            data["versionCode"] = GameManager.LocalVersionCode;
            MonoSingleton<ServerManager>.Instance.Send("login", data, "login");
        }

        public void SelectHero(string heroUUID)
        {
            JsonData data = new JsonData();
            data["HeroUUID"] = heroUUID;
            MonoSingleton<ServerManager>.Instance.Send("selectHero", data, "selectHero");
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
