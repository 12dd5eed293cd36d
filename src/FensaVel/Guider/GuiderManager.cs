using System.Collections;
using System.Collections.Generic;
using IxdeZo;
using IxdeZo.Data;
using UnityEngine;

namespace FensaVel.Guider
{
    /// <summary>
    /// Knows which modules the current hero has unlocked: a module opens once the hero's highest
    /// stage reaches the UnlockStage of its row in the module unlock table. Runs the tutorial's
    /// guiders, made from their tables: a first-open guide when its window opens, a soft guide when
    /// its page opens once the hero has reached its stage, an event guide when its event is cast.
    /// One guider runs at a time (the others wait, the highest Priority first), and each runs once
    /// for a hero.
    /// </summary>
    public class GuiderManager : Singleton<GuiderManager>
    {
        public List<ModuleEnum> UnlockedModuleList = new List<ModuleEnum>();

        /// <summary>
        /// The module unlock table, whose rows are in ModuleEnum order: row 0 is FastFight.
        /// </summary>
        public Dictionary<ModuleEnum, ModuleUnlockData> AllModuleUnlockData = new Dictionary<ModuleEnum, ModuleUnlockData>();

        public List<BaseGuider> AllGuiderList = new List<BaseGuider>();

        /// <summary>
        /// The GuiderIds of the guiders that the current hero has finished.
        /// </summary>
        public List<int> FinishedGuiderList = new List<int>();

        private BaseGuider _runningGuider;
        private readonly List<BaseGuider> _waitingGuiders = new List<BaseGuider>();
        private Transform _guiderPanel;

        /// <summary>
        /// The panel above every window on which a step shows its prefab (made under UIRoot at its
        /// first use, hidden while no guider runs).
        /// </summary>
        public Transform GuiderPanel
        {
            get
            {
                if (_guiderPanel == null)
                {
                    GameObject panel = new GameObject("GuiderPanel");
                    panel.AddComponent<UIPanel>();
                    panel.transform.SetParent(GameObject.Find("UIRoot").transform, false);
                    panel.SetActive(false);
                    _guiderPanel = panel.transform;
                }
                return _guiderPanel;
            }
        }

        [SingletonData("Init")]
        public override void InitLocalData()
        {
            AllModuleUnlockData.Clear();
            List<ModuleUnlockData> rows = MonoSingleton<LocalData>.Instance.ModuleUnlockDataList;
            for (int i = 0; i < rows.Count; i++)
            {
                AllModuleUnlockData.Add((ModuleEnum)i, rows[i]);
            }
            AllGuiderList.Clear();
            foreach (FirstOpenGuiderData data in MonoSingleton<LocalData>.Instance.FOGuiderDataList)
            {
                AllGuiderList.Add(new FirstOpenGuider(data));
            }
            foreach (SoftGuiderData data in MonoSingleton<LocalData>.Instance.SoftGuiderDataList)
            {
                AllGuiderList.Add(new SoftGuider(data));
            }
            foreach (EventTriggerGuiderData data in MonoSingleton<LocalData>.Instance.EventTriggerGuiderDataList)
            {
                AllGuiderList.Add(new EventTriggerGuider(data));
            }
        }

        [SingletonData("InitEventListener")]
        public override void InitEventListener()
        {
            MessageManager.Instance.AddListener(StageEventHandler, "Stage");
            MessageManager.Instance.AddListener(WindowEventHandler, "UI");
            List<string> eventTypes = new List<string>();
            foreach (BaseGuider guider in AllGuiderList)
            {
                EventTriggerGuider eventGuider = guider as EventTriggerGuider;
                if (eventGuider != null && !eventTypes.Contains(eventGuider.EventType))
                {
                    eventTypes.Add(eventGuider.EventType);
                    string eventType = eventGuider.EventType;
                    MessageManager.Instance.AddListener((key, hash) => GuiderEventHandler(eventType, key), eventType);
                }
            }
        }

        [SingletonData("NewHeroData")]
        public override void InitNewHeroData()
        {
            UnlockedModuleList.Clear();
            // A hero that starts anew on this device may still have finished guides saved here.
            FinishedGuiderList = Singleton<LocalSaveDataManager>.Instance.LoadHeroDataList<int>("_Guider") ?? new List<int>();
            RefreshUnlockedModules();
        }

        [SingletonData("LoadData", new string[] { "IxdeZo.User.LoadCurHero" })]
        public void Load()
        {
            FinishedGuiderList = Singleton<LocalSaveDataManager>.Instance.LoadHeroDataList<int>("_Guider") ?? new List<int>();
            RefreshUnlockedModules();
        }

        private void WindowEventHandler(string key, Hashtable hash)
        {
            if (key != "OpenWindow")
            {
                return;
            }
            string windowName = (string)hash["WindowName"];
            foreach (BaseGuider guider in AllGuiderList)
            {
                FirstOpenGuider firstOpen = guider as FirstOpenGuider;
                SoftGuider soft = guider as SoftGuider;
                if ((firstOpen != null && firstOpen.WindowName == windowName)
                    || (soft != null && soft.RelateKeyPage == windowName && User.Me.CurHero.CurMaxStage >= soft.TriggerStage))
                {
                    TryStartGuider(guider);
                }
            }
        }

        private void GuiderEventHandler(string eventType, string key)
        {
            foreach (BaseGuider guider in AllGuiderList)
            {
                EventTriggerGuider eventGuider = guider as EventTriggerGuider;
                if (eventGuider != null && eventGuider.EventType == eventType && eventGuider.EventKey == key)
                {
                    TryStartGuider(eventGuider);
                }
            }
        }

        /// <summary>
        /// Starts the guider now, or after the one that runs; a finished or waiting guider is left.
        /// </summary>
        private void TryStartGuider(BaseGuider guider)
        {
            if (FinishedGuiderList.Contains(guider.GuiderId) || guider == _runningGuider || _waitingGuiders.Contains(guider))
            {
                return;
            }
            if (_runningGuider != null)
            {
                _waitingGuiders.Add(guider);
                return;
            }
            _runningGuider = guider;
            guider.Start(OnGuiderEnd);
        }

        private void OnGuiderEnd(BaseGuider guider)
        {
            FinishedGuiderList.Add(guider.GuiderId);
            Singleton<LocalSaveDataManager>.Instance.SaveHeroData("_Guider", FinishedGuiderList);
            _runningGuider = null;
            GuiderPanel.gameObject.SetActive(false);
            if (_waitingGuiders.Count > 0)
            {
                _waitingGuiders.Sort((a, b) => b.Priority.CompareTo(a.Priority));
                BaseGuider next = _waitingGuiders[0];
                _waitingGuiders.RemoveAt(0);
                TryStartGuider(next);
            }
        }

        private void StageEventHandler(string key, Hashtable hash)
        {
            if (key == "StageClear")
            {
                RefreshUnlockedModules();
            }
        }

        /// <summary>
        /// Adds every module whose UnlockStage the hero's highest stage has reached, and casts
        /// "ModuleUnlock" on "Data" when any was added.
        /// </summary>
        private void RefreshUnlockedModules()
        {
            bool unlocked = false;
            foreach (KeyValuePair<ModuleEnum, ModuleUnlockData> module in AllModuleUnlockData)
            {
                if (!UnlockedModuleList.Contains(module.Key) && User.Me.CurHero.CurMaxStage >= module.Value.UnlockStage)
                {
                    UnlockedModuleList.Add(module.Key);
                    unlocked = true;
                }
            }
            if (unlocked)
            {
                MessageManager.Instance.CastEvent(MessageType.Data, "ModuleUnlock");
            }
        }
    }
}
