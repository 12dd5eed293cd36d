/*
 * Manages the client's single JSON-over-WebSocket link to the game server. Connect rebuilds the
 * socket through Init and opens it. Every inbound message is unwrapped from its {eventName, data}
 * envelope and, when signed, verified against a per-session key. It is then handled here or
 * forwarded to OnServerMessageEvent, which RefreshData always listens to. Outbound calls either
 * hand the payload to a per-event CacheDataHandler or send it now, optionally showing a shared
 * waiting overlay until a named reply arrives. Update advances a server clock anchored by
 * RefreshTime and closes the socket for reconnection when heartbeats stop for eight seconds.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using BestHTTP.WebSocket;
using IxdeZo.AntiCheat;
using IxdeZo.Data;
using IxdeZo.Encrypt.RC4Crypto;
using IxdeZo.UI;
using IxdeZo.Utils;
using LitJson;
using FensaVel.UI;
using UnityEngine;
using Debug = UnityEngine.Debug;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

namespace IxdeZo
{
    [XLua.LuaCallCSharp(XLua.GenFlag.No)]
    [XLua.Hotfix(XLua.HotfixFlag.Stateless)] public class ServerManager : MonoSingleton<ServerManager>
    {
        /// <summary>
        /// Listeners get the envelope's "data" part only, not the whole message, so the signature
        /// and stamp fields are not visible to them.
        /// </summary>
        public delegate void OnServerMessageDelegate(string eventName, JsonData data);

        /// <summary>
        /// Raised from OnServerMessage for every message that reaches the default branch of
        /// OnWebSocketMessage; heartBeat, suspend, loginElsewhere and getServerStatus never reach
        /// it.
        /// </summary>
        public event OnServerMessageDelegate OnServerMessageEvent;

        public System.Action DailyCommonRefreshServer;

        public System.Action DailySignUpRefreshServer;

        /// <summary>
        /// Runs the general subscribers first, then both daily refresh hooks, and only then
        /// DailyDataManager.ConfirmRefresh, so the hooks see the data before the refresh is
        /// confirmed.
        /// </summary>
        public void OnServerMessage(string eventName, JsonData data)
        {
            if (this.OnServerMessageEvent != null)
            {
                this.OnServerMessageEvent(eventName, data);
            }
            if (eventName == "needRefreshCommonData")
            {
                if (this.DailyCommonRefreshServer != null)
                {
                    this.DailyCommonRefreshServer();
                }
                if (this.DailySignUpRefreshServer != null)
                {
                    this.DailySignUpRefreshServer();
                }
                DailyDataManager.Instance.ConfirmRefresh();
            }
        }

        /// <summary>
        /// Reply name the waiting overlay is tied to; only a message with exactly this name clears
        /// it, and it is empty while nothing is awaited.
        /// </summary>
        private string _waitEventName;

        public string WaitEventName
        {
            get
            {
                return this._waitEventName;
            }
            private set
            {
                this._waitEventName = value;
            }
        }

        /// <summary>
        /// True between a Send with a waitEvent and the arrival of that reply; only one wait is
        /// tracked at a time.
        /// </summary>
        private bool _isWaiting;

        public bool IsWaiting
        {
            get
            {
                return this._isWaiting;
            }
            private set
            {
                this._isWaiting = value;
            }
        }

        /// <summary>
        /// Created lazily by SetWaitObjState on first use and then only toggled active or inactive.
        /// </summary>
        private GameObject _waitingObj;

        public GameObject WaitingObj
        {
            get
            {
                return this._waitingObj;
            }
            private set
            {
                this._waitingObj = value;
            }
        }

        /// <summary>
        /// Replaced by a new instance on every Init, so handlers are attached to the newest socket
        /// only.
        /// </summary>
        private WebSocket _webSocket;

        public WebSocket EDWebSocket
        {
            get
            {
                return this._webSocket;
            }
            private set
            {
                this._webSocket = value;
            }
        }

        /// <summary>
        /// Not read from the server continuously: RefreshTime sets an anchor and Update adds
        /// elapsed real time in whole seconds.
        /// </summary>
        private DateTime _currentServerTime;

        public DateTime CurrentServerTime
        {
            get
            {
                return this._currentServerTime;
            }
            private set
            {
                this._currentServerTime = value;
            }
        }

        /// <summary>
        /// Set by Reconnect and cleared by OnReconnectSuccess; while true, a socket error triggers
        /// ForceOpen instead of only being logged.
        /// </summary>
        private bool _isReconnecting;

        public bool IsReconnecting
        {
            get
            {
                return this._isReconnecting;
            }
            private set
            {
                this._isReconnecting = value;
            }
        }

        /// <summary>
        /// Main server URI.
        /// </summary>
        public static string MainServerUri = "http://main.game-server.example/";
        /// <summary>
        /// The server URI.
        /// </summary>
        public static string ServerUri = "ws://game-server.example:7272";

        /// <summary>
        /// The reconnect time.
        /// </summary>
        public int ReconnectTime;

        /// <summary>
        /// The cached data list.
        /// </summary>
        public Dictionary<string, CacheDataHandler> CachedDataList = new Dictionary<string, CacheDataHandler>();

        /// <summary>
        /// Last request sent with a waitEvent, unless its name is in
        /// CacheWaitingRequest.NoCachedEventList; it is cleared when its awaited reply arrives, and
        /// on a pre-game open it is resent only if it is "login".
        /// </summary>
        public CacheWaitingRequest CachedRequest;

        /// <summary>
        /// Compared against CurrentServerTime in Update; refreshed by every inbound message and by
        /// each answered heartbeat.
        /// </summary>
        public DateTime LastHeartBeatTime;

        /// <summary>
        /// Arms the heartbeat timeout: set after a heartbeat is answered while the clock runs, and
        /// cleared once a timeout triggers Reconnect, so one silence causes one reconnect.
        /// </summary>
        public bool GetHeartBeat;

        /// <summary>
        /// The cached district URI.
        /// </summary>
        public string CachedDistrictUri = string.Empty;

        public CachedOrder CacheOrder;

        /// <summary>
        /// RC4 key delivered with selectHero or createHero; signatures are only checked while it is
        /// non-null, and OnReconnectSuccess resets it to null.
        /// </summary>
        public string PassKey;

        /// <summary>
        /// Stamp delivered with selectHero or createHero; copied onto the envelope of every waiting
        /// Send and into refresh requests.
        /// </summary>
        public string PassStamp;

        /// <summary>
        /// Overwritten by each CheckServerStatus call and invoked only when the getServerStatus
        /// reply is boolean true.
        /// </summary>
        private System.Action _serverStatusCallBack;

        #region 初始化操作

        /// <summary>
        /// Init this instance.
        /// </summary>
        public void Init()
        {
            // Builds the socket from the static ServerUri, so Connect must assign ServerUri before
            // calling Init.
            this.EDWebSocket = new WebSocket(new Uri(ServerUri));
            this.EDWebSocket.OnOpen += this.OnWebSocketOpen;
            this.EDWebSocket.OnClosed += this.OnWebSocketClosed;
            this.EDWebSocket.OnError += this.OnWebSocketError;
            this.EDWebSocket.OnMessage += this.OnWebSocketMessage;
            // Removing before adding keeps RefreshData subscribed exactly once even though Init
            // runs on every Connect.
            this.OnServerMessageEvent -= this.RefreshData;
            this.OnServerMessageEvent += this.RefreshData;
        }
        #endregion

        #region 连接服务器
        public void ConnectCurServer()
        {
            // Review mode connects to a fixed endpoint, but the SDK is still told the current
            // district's id and URL, so CurDistrict must be set in both branches.
            if (DistrictManager.IsInReview)
            {
                this.Connect("ws://review.game-server.example:7002");
            }
            else
            {
                this.Connect(DistrictManager.CurDistrict.DisUrl);
            }
            IdPlaySDKBrige.SetServer(DistrictManager.CurDistrict.DisId.ToString(), DistrictManager.CurDistrict.DisUrl);
        }

        /// <summary>
        /// Connect to the specified server URI.
        /// </summary>
        /// <param name="serverUri">Server URI.</param>
        public void Connect(string serverUri)
        {
            // Reconnect only closes the socket when this is non-empty, that is, after at least one
            // Connect.
            this.CachedDistrictUri = serverUri;
            ServerUri = serverUri;
            this.Init();
            this.EDWebSocket.Open();
            // The overlay stays up until OnWebSocketOpen hides it before game start, or an awaited
            // reply clears it.
            this.SetWaitObjState(true);
        }

        /// <summary>
        /// Outs the reconnect.
        /// </summary>
        public void OutReconnect()
        {
            // Reconnects only during a running game, with the socket closed and a district known;
            // otherwise it does nothing.
            if (GameManager.IsGameStart &&
                !this.EDWebSocket.IsOpen &&
                DistrictManager.CurDistrict != null)
            {
                this.ConnectCurServer();
            }
        }

        /// <summary>
        /// Close this instance.
        /// </summary>
        public void Close()
        {
            this.EDWebSocket.Close();
        }
        #endregion

        #region 缓存类型请求

        /// <summary>
        /// Initializes the cached data list.
        /// </summary>
        public void InitializeCachedDataList()
        {
            // Each name gets its own CacheDataHandler, and the float is passed as its invokeTime.
            // Names already present are skipped, so the second "heroTotalAttri" call below leaves
            // the earlier 1.1f handler in place. Running this on every pre-game open therefore
            // adds no duplicates.
            this.CreateCacheEvent("heroCommonData", 1f);
            this.CreateCacheEvent("heroTotalAttri", 1.1f);
            this.CreateCacheEvent("guildTaskCommonData", 1.15f);
            this.CreateCacheEvent("heroGeniusData", 1.2f);
            this.CreateCacheEvent("heroSkillData", 1f);
            this.CreateCacheEvent("heroEquipData", 1f);
            this.CreateCacheEvent("heroRefineData", 1.25f);
            this.CreateCacheEvent("heroItemData", 1.3f);
            this.CreateCacheEvent("heroAttriData", 1f);
            this.CreateCacheEvent("heroArtifactData", 1f);
            this.CreateCacheEvent("taskData", 1.1f);
            this.CreateCacheEvent("gameStatisticData", 1f);
            this.CreateCacheEvent("activityData", 1f);
            this.CreateCacheEvent("heroTotalAttri", 1f);
            this.CreateCacheEvent("happySeven", 1f);
            this.CreateCacheEvent("saveEquipedJewelData", 1f);
            this.CreateCacheEvent("saveBagJewelData", 1f);
            this.CreateCacheEvent("cheatSuspection", 1f);
            this.CreateCacheEvent("totemData", 1f);
            this.CreateCacheEvent("adventureData", 1f);
            this.CreateCacheEvent("gameSettingData", 1f);
            this.CreateCacheEvent("saveGameCountData", 1f);
        }

        /// <summary>
        /// Sends the cached event to server.
        /// </summary>
        public void SendCachedEventToServer()
        {
            // Forces every handler to push whatever it has cached, rather than waiting for its own
            // timing.
            foreach (var item in this.CachedDataList.Values)
            {
                item.ImmediatelySendData();
            }
        }

        /// <summary>
        /// Clears the cached events.
        /// </summary>
        public void ClearCachedEvents()
        {
            // Drops cached payloads in every handler without sending them.
            foreach (var item in this.CachedDataList.Values)
            {
                item.ClearCachedData();
            }
        }

        /// <summary>
        /// Sends the switch.
        /// </summary>
        public void SendSwitch()
        {
            // Uses SendImmediately, so this bypasses any cache handler and the wait overlay; it
            // needs a current hero and district.
            var data = new JsonData();
            data["HeroUUID"] = User.Me.CurHero.HeroUUID;
            data["DistrictId"] = DistrictManager.CurDistrict.DisId;
            this.SendImmediately("switchOut", data);
        }

        #endregion

        #region WebSocket事件处理

        /// <summary>
        /// On the web socket closed.
        /// </summary>
        private void OnWebSocketClosed(WebSocket webSocket, ushort code, string message)
        {
            // Closing only logs; reopening happens through OnWebSocketError during reconnection or
            // through OutReconnect.
            Debug.LogError("socket closed : " + message);
        }

        /// <summary>
        /// On the web socket error.
        /// </summary>
        private void OnWebSocketError(WebSocket webSocket, Exception ex)
        {
            var errorMsg = ex.ToString();
            Debug.LogError("some error occured : " + ex);

            // Socket-level failures carry an error code that the outer exception message may not
            // show, so it is logged separately.
            if (ex.InnerException is SocketException)
            {
                var ex2 = ex.InnerException as SocketException;

                Debug.Log("error code = " + ex2.ErrorCode);
            }
            // While reconnecting, each error forces another open attempt on the same socket.
            if (this.IsReconnecting)
            {
                this.EDWebSocket.ForceOpen();
            }
        }

        /// <summary>
        /// Raises the web socket open event.
        /// </summary>
        private void OnWebSocketOpen(WebSocket webSocket)
        {
            // IsGameStart separates the first connection from a reconnection. Before the game
            // starts, opening hides the overlay, registers the cache handlers and resends a
            // pending login. During the game it rebinds the session instead.
            if (!GameManager.IsGameStart)
            {
                this.SetWaitObjState(false);
                this.InitializeCachedDataList();
                if (this.CachedRequest != null)
                {
                    if (this.CachedRequest.EventName == "login")
                    {
                        this.CachedRequest.Resend();
                    }
                }
            }
            else
            {
                Debug.Log("Reconnect success");
                // The server's "reConnect" reply ends the wait and is handled in RefreshData.
                this.SendRebindRequest();
            }
        }

        /// <summary>
        /// Raises the web socket message event.
        /// </summary>
        private void OnWebSocketMessage(WebSocket webSocket, string message)
        {
            // Any inbound message counts as proof of life for the heartbeat timeout in Update.
            this.LastHeartBeatTime = this.CurrentServerTime;

            var data = JsonMapper.ToObject(message);
            var eventName = data["eventName"].ToString();
            var dataJson = data["data"];

            // Key and stamp are captured before verification, so a signed selectHero/createHero is
            // checked against the key it carries itself.
            if (eventName == "selectHero" || eventName == "createHero")
            {
                this.PassKey = data["key"].ToString();
                this.PassStamp = data["stamp"].ToString();
            }

            // Unsigned messages, and all messages before a key is known, skip verification
            // entirely.
            if (data.ContainsKey("sign") && this.PassKey != null)
            {
                // The signature covers the "data" part re-serialized by LitJson, not the raw
                // received text.
                var checkResult = this.CheckKey(dataJson.ToJson(), data["sign"].ToString());

                // A failed check blocks the game, shows a popup whose confirm quits, reports the
                // event name as a suspicion when a hero is selected, and drops the message so no
                // handler sees it.
                if (!checkResult)
                {
                    //已经非法;
                    System.Action action = () =>
                    {
                        Application.Quit();
                    };
                    MessageHelper.ShowNormalText(
                        LocalizationHelper.FormatString("LOCAL_TEXT_CS_394"),
                        LocalizationHelper.FormatString("LOCAL_TEXT_CS_395"),
                        action
                    , true);
                    GameManager.BlockGame = true;
                    if (User.Me.CurHero != null)
                    {
                        AntiCheatManager.Instance.SendSuspection(LocalizationHelper.FormatString("LOCAL_TEXT_CS_395") + "：" + eventName);
                    }
                    return;
                }
            }

            Debug.Log("recieve event: " + eventName);
            switch (eventName)
            {
                // Answered here and not forwarded to OnServerMessageEvent.
                case "heartBeat":
                    this.HeartBeatAnswer();
                    break;
                // Shows a warning whose confirm button quits the application; not forwarded to
                // listeners.
                case "suspend":
                    {
                        System.Action action = () =>
                        {
                            Application.Quit();
                        };
                        MMUIManager.Instance.OpenWindow("WarnMessagePopup", MMUIHelper.Hash(
                            "content", LocalizationHelper.FormatString("LOCAL_TEXT_CS_388"),
                            "action_confirm", action));
                    }
                    break;
                // Same quit-on-confirm warning as suspend, with a different localized text.
                case "loginElsewhere":
                    {
                        System.Action action = () =>
                        {
                            Application.Quit();
                        };
                        MMUIManager.Instance.OpenWindow("WarnMessagePopup", MMUIHelper.Hash(
                            "content", LocalizationHelper.FormatString("LOCAL_TEXT_CS_396"),
                            "action_confirm", action));
                    }
                    break;
                // The overlay is cleared whenever this was the awaited reply, but the callback
                // runs only for a boolean true; false or any non-boolean payload leaves it
                // uncalled.
                case "getServerStatus":
                    if (this.IsWaiting && eventName == this.WaitEventName)
                    {
                        this.SetWaitEvent(false, string.Empty);
                    }

                    if (dataJson.IsBoolean && (bool)dataJson)
                    {
                        if (this._serverStatusCallBack != null)
                        {
                            this._serverStatusCallBack();
                        }
                    }

                    break;
                default:

                    // Replies other than the awaited one leave the overlay and IsWaiting
                    // untouched.
                    if (this.IsWaiting && eventName == this.WaitEventName)
                    {
                        this.SetWaitEvent(false, string.Empty);
                    }

                    // The pending request is considered answered once its own reply name arrives,
                    // so it will not be resent on reopen.
                    if (this.CachedRequest != null)
                    {
                        if (this.CachedRequest.WaitEventName == eventName)
                        {
                            this.CachedRequest = null;
                        }
                    }

                    this.OnServerMessage(eventName, dataJson);
                    break;
            }
        }



        /// <summary>
        /// 检查服务器状态，默认状态正常
        /// </summary>
        /// <param name="callBack">Call back.</param>
        public void CheckServerStatus(System.Action callBack)
        {
            // Stored before sending because the reply is handled asynchronously in
            // OnWebSocketMessage.
            this._serverStatusCallBack = callBack;

            var data = Json.GetJsonDataWithUUID();
            // Sent with a wait, so the overlay stays up until getServerStatus returns.
            this.Send("getServerStatus", data, "getServerStatus");
        }


        #endregion

        #region 发送协议

        /// <summary>
        /// Sends the immediately.
        /// </summary>
        /// <param name="eventName">Event name.</param>
        /// <param name="data">Data.</param>
        public void SendImmediately(string eventName, JsonData data)
        {
            // Skips the cache handlers, the wait overlay and the stamp; the envelope holds only
            // eventName and data.
            Debug.Log("send event immediately :" + eventName);
            var jsonData = new JsonData();
            jsonData["eventName"] = eventName;
            jsonData["data"] = data;
            this.EDWebSocket.Send(jsonData.ToJson());
        }

        /// <summary>
        /// Send the specified eventName and data.
        /// </summary>
        /// <param name="eventName">Event name.</param>
        /// <param name="data">Data.</param>
        public void Send(string eventName, JsonData data)
        {
            CacheDataHandler cacheHandler;

            // Events with a registered handler are only cached here and leave when the handler
            // sends them or SendCachedEventToServer forces it. Before InitializeCachedDataList
            // runs, the list is empty and everything goes out directly. Events such as heartBeat
            // and userBehavior are never registered and always go out directly.
            if (CachedDataList.TryGetValue(eventName, out cacheHandler) &&
                cacheHandler != null)
            {
                cacheHandler.CacheData(data);
                return;
            }

            Debug.Log("send event :" + eventName);
            var jsonData = new JsonData();
            jsonData["eventName"] = eventName;
            jsonData["data"] = data;
            this.EDWebSocket.Send(jsonData.ToJson());
        }

        /// <summary>
        /// Send the specified eventName, data and waitEvent.
        /// </summary>
        /// <param name="eventName">Event name.</param>
        /// <param name="data">Data.</param>
        /// <param name="waitEvent">Wait event.</param>
        public void Send(string eventName, JsonData data, string waitEvent)
        {
            Debug.Log("send event :" + eventName);

            // Does not consult the cache handlers. A new waiting request replaces CachedRequest
            // and WaitEventName, so only the latest one is tracked.
            if (!CacheWaitingRequest.NoCachedEventList.Contains(eventName))
            {
                this.CachedRequest = new CacheWaitingRequest(eventName, data, waitEvent);
            }

            this.SetWaitEvent(true, waitEvent);
            var jsonData = new JsonData();
            jsonData["eventName"] = eventName;
            jsonData["data"] = data;
            // The stamp goes at the envelope's top level, beside eventName, not inside data.
            if (this.PassStamp != null)
            {
                jsonData["stamp"] = this.PassStamp;
            }
            this.EDWebSocket.Send(jsonData.ToJson());
        }
        #endregion

        #region 用户行为日志

        /// <summary>
        /// Needs a current hero; the time field uses the local clock, not CurrentServerTime.
        /// </summary>
        public void UserBehavior(string behaviorKey, string behaviorData)
        {
            JsonData jsonData = new JsonData();
            jsonData["uuid"] = User.Me.CurHero.HeroUUID;
            jsonData["userName"] = User.Me.CurHero.UserHeroName;
            jsonData["behaviorKey"] = behaviorKey;
            jsonData["behaviorData"] = behaviorData;
            jsonData["time"] = DateTime.Now.ToString();
            this.Send("userBehavior", jsonData);
        }
        #endregion

        #region 测试方法

        /// <summary>
        /// Appends one comma-separated line per call to a fixed local file.
        /// </summary>
        private void WriteLine(string eventName, string json)
        {
            var logText = eventName + "," + json + "," + DateTime.Now;

            using (var writer = new System.IO.StreamWriter("D:\\TimeLog.txt", true))
            {
                writer.WriteLine(logText);
            }
        }
        #endregion

        #region 心跳机制
        /// <summary>
        /// Server time at the last RefreshTime; Update adds elapsed real time to it.
        /// </summary>
        private DateTime _gameStartTime;

        private bool _startCountTime;

        private float _timeCount;

        /// <summary>
        /// Time.realtimeSinceStartup at the last RefreshTime, so pausing or scaling game time does
        /// not skew the clock.
        /// </summary>
        private float _realTimeStart;

        /// <summary>
        /// Refreshs the time.
        /// </summary>
        /// <param name="timeStamp">Time stamp.</param>
        public void RefreshTime(string timeStamp)
        {
            // Re-anchors the clock, starts Update's counting and resets the heartbeat reference so
            // the timeout starts fresh.
            this.CurrentServerTime = TimeHelper.TimeStampToDateTime(timeStamp);
            this._gameStartTime = TimeHelper.TimeStampToDateTime(timeStamp);
            this.LastHeartBeatTime = this.CurrentServerTime;
            this._startCountTime = true;
            this._timeCount = 0f;
            this._realTimeStart = Time.realtimeSinceStartup;
            Debug.Log("curTime = " + this.CurrentServerTime);
        }

        /// <summary>
        /// Update this instance.
        /// </summary>
        private void Update()
        {
            // Elapsed real time is truncated to whole seconds and split into h:m:s. For example,
            // 3725.7 s gives startTime 3725, hour 1, minCount (3725−3600)/60 = 2, secCount
            // 3725−3600−120 = 5, so the clock is anchor + 1:02:05.
            if (this._startCountTime)
            {
                this._timeCount = Time.realtimeSinceStartup - this._realTimeStart;
                var startTime = (int)(this._timeCount);
                var hour = startTime / 3600;
                var minCount = (startTime - hour * 3600) / 60;
                var secCount = startTime - hour * 3600 - minCount * 60;
                this.CurrentServerTime = this._gameStartTime + new TimeSpan(hour, minCount, secCount);

                // Reconnects when eight or more clock seconds pass with no message or heartbeat,
                // but only after a heartbeat has armed GetHeartBeat.
                var dateValue = this.CurrentServerTime - this.LastHeartBeatTime;
                if (dateValue.TotalSeconds >= 8 && this.GetHeartBeat)
                {
                    this.Reconnect();
                    // Disarming prevents Reconnect from firing every frame; the next answered
                    // heartbeat re-arms it.
                    this.GetHeartBeat = false;
                }
            }
        }
        #endregion

        #region 断网重连机制

        /// <summary>
        /// Sends the rebind request.
        /// </summary>
        public void SendRebindRequest()
        {
            // Asks the server to bind this hero and device to the new connection; the "reConnect"
            // reply is routed to RefreshData.
            var data = new JsonData();
            data["myUUID"] = User.Me.CurHero.HeroUUID;
            data["deviceId"] = AccountManager.Instance.DeviceId;
            this.Send("reConnect", data, "reConnect");
            Debug.Log("start to rebind my uuid");
        }

        /// <summary>
        /// Raises the socket reconnect fail event.
        /// </summary>
        public void OnReconnectFail()
        {
            // Counts failures since the last success: the third one gives up with a
            // quit-on-confirm warning, and earlier ones retry through Reconnect.
            this.ReconnectTime++;
            if (this.ReconnectTime >= 3)
            {
                this.SetWaitObjState(false);
                System.Action action = () =>
                {
                    Application.Quit();
                };
                MMUIManager.Instance.OpenWindow("WarnMessagePopup", MMUIHelper.Hash(
                    "content", LocalizationHelper.FormatString("LOCAL_TEXT_CS_397"),
                    "action_confirm", action));
            }
            else
            {
                this.Reconnect();
            }
        }

        /// <summary>
        /// Raises the reconnect success event.
        /// </summary>
        public void OnReconnectSuccess()
        {
            // Clearing PassKey disables signature checks until a new selectHero or createHero
            // supplies a key; PassStamp is kept.
            this.ReconnectTime = 0;
            this.IsReconnecting = false;
            this.SetWaitObjState(false);
            this.PassKey = null;
        }

        /// <summary>
        /// Starts to reconnect to server.
        /// </summary>
        public void Reconnect()
        {
            Debug.Log("try to reconnect to server");
            // isContinue makes the overlay call ContinueWaiting instead of Reset, so a retry does
            // not restart its waiting state.
            this.IsReconnecting = true;
            this.SetWaitObjState(true, true);
            // Closing only happens after a district URI was used; reopening is left to
            // OnWebSocketError, OutReconnect or Connect.
            if (this.CachedDistrictUri != string.Empty)
            {
                this.EDWebSocket.Close();
            }
        }
        #endregion

        #region 心跳机制逻辑

        /// <summary>
        /// Heart beats the answer.
        /// </summary>
        private void HeartBeatAnswer()
        {
            // The pong goes through Send, and heartBeat has no cache handler, so it is sent at
            // once.
            var data = new JsonData();
            data["type"] = "pong";
            this.Send("heartBeat", data);
            // Liveness is only tracked once RefreshTime has started the clock.
            if (this._startCountTime)
            {
                this.LastHeartBeatTime = this.CurrentServerTime;
                this.GetHeartBeat = true;
            }
        }
        #endregion

        #region 服务器数据刷新处理逻辑

        /// <summary>
        /// Refreshs the data.
        /// </summary>
        /// <param name="eventName">Event name.</param>
        /// <param name="data">     Data.</param>
        private void RefreshData(string eventName, JsonData data)
        {
            // isAlive and reConnect are handled identically. On success, OnReconnectSuccess first
            // hides the overlay, then the waiting refresh request shows it again until "refresh"
            // arrives. On failure only errorCode 2 shows the quit-on-confirm warning; other codes
            // are ignored.
            switch (eventName)
            {
                case "isAlive":
                    var isSuccess = (bool)data["isSuccess"];
                    if (isSuccess)
                    {
                        this.OnReconnectSuccess();
                        Debug.Log("Send refresh request");
                        var sendData = new JsonData();
                        sendData["myUUID"] = User.Me.CurHero.HeroUUID;
                        sendData["versionCode"] = GameManager.LocalVersionCode;
                        sendData["stamp"] = this.PassStamp;
                        this.Send("refresh", sendData, "refresh");
                    }
                    else
                    {
                        var errorCode = (int)data["errorCode"];
                        if (errorCode == 2)
                        {
                            System.Action action = () =>
                            {
                                Application.Quit();
                            };

                            MMUIManager.Instance.OpenWindow("WarnMessagePopup", MMUIHelper.Hash(
                                "content", LocalizationHelper.FormatString("LOCAL_TEXT_CS_391"),
                                "action_confirm", action));
                        }
                    }
                    break;
                case "reConnect":

                    var isSuccess2 = (bool)data["isSuccess"];
                    if (isSuccess2)
                    {
                        this.OnReconnectSuccess();
                        Debug.Log("Send refresh request");
                        var sendData = new JsonData();
                        sendData["myUUID"] = User.Me.CurHero.HeroUUID;
                        sendData["versionCode"] = GameManager.LocalVersionCode;
                        sendData["stamp"] = this.PassStamp;
                        this.Send("refresh", sendData, "refresh");
                    }
                    else
                    {
                        var errorCode = (int)data["errorCode"];
                        if (errorCode == 2)
                        {
                            System.Action action = () =>
                            {
                                Application.Quit();
                            };

                            MMUIManager.Instance.OpenWindow("WarnMessagePopup", MMUIHelper.Hash(
                                "content", LocalizationHelper.FormatString("LOCAL_TEXT_CS_391"),
                                "action_confirm", action));

                        }
                    }
                    break;
            }
        }
        #endregion

        #region 缓存数据请求管理

        /// <summary>
        /// Each handler lives on its own new GameObject named after the event; an existing entry is
        /// never replaced, so the first invokeTime wins.
        /// </summary>
        private void CreateCacheEvent(string eventName, float invokeTime)
        {
            if (!this.CachedDataList.ContainsKey(eventName))
            {
                var tempGo = new GameObject(eventName + "_DataCache");
                var tempHandler = tempGo.AddComponent<CacheDataHandler>();
                tempHandler.Init(eventName, invokeTime);
                this.CachedDataList.Add(eventName, tempHandler);
            }
        }
        #endregion

        #region 等待实体逻辑

        /// <summary>
        /// Keeps IsWaiting, WaitEventName and the overlay in step; a new wait overwrites any
        /// earlier one.
        /// </summary>
        private void SetWaitEvent(bool isShow, string waitEvent)
        {
            if (isShow)
            {
                this.IsWaiting = true;
                this.WaitEventName = waitEvent;
                this.SetWaitObjState(true);
            }
            else
            {
                this.IsWaiting = false;
                this.WaitEventName = string.Empty;
                this.SetWaitObjState(false);
            }
        }

        /// <summary>
        /// Sets the wait object state.
        /// </summary>
        /// <param name="isShow">If set to <c>true</c> is show.</param>
        private void SetWaitObjState(bool isShow)
        {
            this.SetWaitObjState(isShow, false);
        }

        /// <summary>
        /// Needs a scene object named "UIRoot" on first use. The prefab is placed at z −2000 under
        /// it and then only toggled; showing either continues or resets its WaitingController.
        /// </summary>
        private void SetWaitObjState(bool isShow, bool isContinue)
        {
            if (this.WaitingObj == null)
            {
                this.WaitingObj = Instantiate(Resources.Load("NewResource/Prefab/Common/WaitingObj")) as GameObject;
                Transform parentTransform = GameObject.Find("UIRoot").transform;
                this.WaitingObj.transform.SetParent(parentTransform);
                this.WaitingObj.transform.localScale = Vector3.one;
                this.WaitingObj.transform.localPosition = new Vector3(0f, 0f, -2000f);
                this.WaitingObj.transform.localRotation = Quaternion.identity;
            }

            if (isShow)
            {
                this.WaitingObj.SetActive(true);
                if (isContinue)
                {
                    this.WaitingObj.GetComponent<WaitingController>().ContinueWaiting();
                }
                else
                {
                    this.WaitingObj.GetComponent<WaitingController>().Reset();
                }
            }
            else
            {
                this.WaitingObj.SetActive(false);
            }
        }
        #endregion

        #region 加密逻辑
        /// <summary>
        /// Always passes while secure connection is off. Otherwise the data JSON is upper-cased and
        /// stripped of backslashes before hashing, e.g. {"ok":true} becomes {"OK":TRUE}. The sign,
        /// RC4-decrypted with PassKey, must equal that digest exactly.
        /// </summary>
        private bool CheckKey(string input, string checkPass)
        {
            if (!UniData.Instance.EnableSecureConnection)
            {
                //因为服务器关掉了加密，所以这里关掉加密验证。
                return true;
            }

            var md5 = this.GetMD5String(input.ToUpper().Replace("\\", string.Empty));

            var value = RC4.Decrypt(checkPass, this.PassKey);
            return value == md5;
        }

        /// <summary>
        /// Returns the UTF-8 MD5 digest as 32 lowercase hex characters; the comparison in CheckKey
        /// is case-sensitive, so the decrypted sign must be lowercase too.
        /// </summary>
        private string GetMD5String(string input)
        {
            byte[] result;
            using (var md5 = MD5.Create())
            {
                result = md5.ComputeHash(System.Text.Encoding.UTF8.GetBytes(input));
            }
            var sb = new StringBuilder();
            for (var i = 0; i < result.Length; i++)
            {
                sb.Append(result[i].ToString("x2"));
            }
            return sb.ToString();
        }
        #endregion
    }
}
