using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using FensaVel.UI;
using IxdeZo.Data;
using IxdeZo.Utils;
using LitJson;
using UnityEngine;

namespace IxdeZo
{
    /// <summary>
    /// The game's start object: the host creates it, and its Awake and Start set the game going.
    /// </summary>
    public class GameManager : MonoSingleton<GameManager>
    {
        /// <summary>
        /// The client's version, sent to the server with each refresh.
        /// </summary>
        public static int LocalVersionCode = 1;

        /// <summary>
        /// True once a hero has entered the game.
        /// </summary>
        public static bool IsGameStart;

        /// <summary>
        /// True while the hero is being reborn; the cached saves wait until it ends.
        /// </summary>
        public static bool IsReborning;

        /// <summary>
        /// Set when the game must not go on (a failed check of the server's answers).
        /// </summary>
        public static bool BlockGame;

        /// <summary>
        /// The setting that names the game server of this machine (host:port).
        /// </summary>
        private const string ServerSetting = "GAME_SERVER";

        /// <summary>
        /// The hero's local saves that the LoadData methods read without checking that they are
        /// there (tasks, upgrade, guild); a hero that lacks one of them on this device starts anew.
        /// </summary>
        private static readonly string[] SavesLoadedUnchecked = { "Task_Achievement", "_Upgrade", "_GuildSaveData" };

        protected override void Awake()
        {
            base.Awake();
            var server = Environment.GetEnvironmentVariable(ServerSetting);
            if (!string.IsNullOrEmpty(server))
            {
                ServerManager.MainServerUri = "http://" + server + "/";
            }
            if (GameObject.Find("UIRoot") == null)
            {
                new GameObject("UIRoot");
            }
        }

        private void Start()
        {
            Instantiate(Resources.Load("LocalData/LocalData"));
            Instantiate(Resources.Load("LocalData/UniData"));
            Singleton<LocalizationHelper>.Instance.InitNecessaryData();
            Singleton<LocalizationHelper>.Instance.InitLocalData();

            MonoSingleton<IxdeZo.Lua.LuaBehavManager>.Instance.RunLua();
            Singleton<MMUIManager>.Instance.InitLocalData();
            Singleton<MMUIManager>.Instance.OpenWindow("LoadingPopup");
            RunSingletonData("Init");
            RunSingletonData("InitEventListener");
            MonoSingleton<UIResourcesPreload>.Instance.Init(progress => Singleton<LoadProgressEvent>.Instance.ReportProgress(progress, "UI"));

            // The SDKs answer their receivers by the objects' names; voice messages need their engine.
            new GameObject("SDKMessageManager").AddComponent<SDKMessageManager>();
            MonoSingleton<MMSDKBrige>.Instance.gameObject.AddComponent<QuickSDKEventListener>();
            MonoSingleton<MMSDKBrige>.Instance.gameObject.AddComponent<SamsungSDKBrige>();
            MonoSingleton<MMSDKBrige>.Instance.gameObject.AddComponent<SanxiangSDK>();
            MonoSingleton<VoiceChatManager>.Instance.Init();
            MonoSingleton<MMSDKBrige>.Instance.Login();
            DistrictManager.LoadDistrictList(() =>
            {
                Singleton<MMUIManager>.Instance.CloseWindow("LoadingPopup");
                Singleton<MMUIManager>.Instance.OpenWindow("LoginWindow");
            });
        }

        /// <summary>
        /// Enters the hero of a createHero or selectHero reply into the game: the server's time is
        /// taken, its managers start anew (a new hero, or one without its saves on this device) or
        /// read back its local saves, take the reply's data, and the main hub opens.
        /// </summary>
        public void EnterGame(JsonData data, bool isNewHero)
        {
            User.Me.CurHero = new HeroInfo(data["heroData"]);
            Singleton<EquipManager>.Instance.SetTableToUseBasedOnCurHero(User.Me.CurHero.HeroType);
            var hasSaves = SavesLoadedUnchecked.All(key => Singleton<LocalSaveDataManager>.Instance.ContainsKey(key));
            MonoSingleton<ServerManager>.Instance.RefreshTime(data["serverTime"].ToString());
            RunSingletonData(isNewHero || !hasSaves ? "NewHeroData" : "LoadData");
            Singleton<AccountManager>.Instance.RaiseServerData(data);
            IsGameStart = true;
            Singleton<IxdeZo.Stage.StageShell>.Instance.StartStageFight();
            Singleton<MMUIManager>.Instance.OpenWindow("CastleWindow");
        }

        /// <summary>
        /// Leaves the game: the cached saves and a logout go to the server, the connection closes,
        /// and the start screen opens again.
        /// </summary>
        public void SendLogoutRequest()
        {
            var server = MonoSingleton<ServerManager>.Instance;
            server.SendCachedEventToServer();
            server.SendImmediately("logout", Json.GetJsonDataWithUUID());
            server.Close();
            IsGameStart = false;
            foreach (var info in Singleton<MMUIManager>.Instance.AllUIWindowInfo.Values)
            {
                Singleton<MMUIManager>.Instance.CloseWindow(info.AssetName);
            }
            Singleton<MMUIManager>.Instance.OpenWindow("LoginWindow");
        }

        /// <summary>
        /// Calls the methods of the game's Singletons that carry [SingletonData(phase)], class by
        /// class in the order of their full names, each one after the methods that it names in
        /// DependOn.
        /// </summary>
        private static void RunSingletonData(string phase)
        {
            var methods = typeof(GameManager).Assembly.GetTypes()
                .SelectMany(t => t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                .Where(m => m.GetCustomAttributes(typeof(SingletonDataAttribute), false).Cast<SingletonDataAttribute>().Any(a => a.Phase == phase))
                .OrderBy(m => m.DeclaringType.FullName, StringComparer.Ordinal)
                .ToList();
            var done = new HashSet<MethodInfo>();
            foreach (var method in methods)
            {
                RunSingletonData(method, methods, done);
            }
        }

        private static void RunSingletonData(MethodInfo method, List<MethodInfo> methods, HashSet<MethodInfo> done)
        {
            if (!done.Add(method))
            {
                return;
            }
            var attribute = (SingletonDataAttribute)method.GetCustomAttributes(typeof(SingletonDataAttribute), false)[0];
            foreach (var name in attribute.DependOn)
            {
                var dependency = methods.FirstOrDefault(m => m.DeclaringType.FullName + "." + m.Name == name);
                if (dependency != null)
                {
                    RunSingletonData(dependency, methods, done);
                }
            }
            var instance = method.DeclaringType.GetProperty("Instance", BindingFlags.Public | BindingFlags.Static | BindingFlags.FlattenHierarchy).GetValue(null);
            method.Invoke(instance, null);
        }
    }
}
