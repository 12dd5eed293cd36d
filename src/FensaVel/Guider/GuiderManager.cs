using System.Collections;
using System.Collections.Generic;
using IxdeZo;

namespace FensaVel.Guider
{
    /// <summary>
    /// Knows which modules the current hero has unlocked: a module opens once the hero's highest
    /// stage reaches the UnlockStage of its row in the module unlock table.
    /// </summary>
    public class GuiderManager : Singleton<GuiderManager>
    {
        public List<ModuleEnum> UnlockedModuleList = new List<ModuleEnum>();

        /// <summary>
        /// The module unlock table, whose rows are in ModuleEnum order: row 0 is FastFight.
        /// </summary>
        public Dictionary<ModuleEnum, ModuleUnlockData> AllModuleUnlockData = new Dictionary<ModuleEnum, ModuleUnlockData>();

        [SingletonData("Init")]
        public override void InitLocalData()
        {
            AllModuleUnlockData.Clear();
            List<ModuleUnlockData> rows = MonoSingleton<LocalData>.Instance.ModuleUnlockDataList;
            for (int i = 0; i < rows.Count; i++)
            {
                AllModuleUnlockData.Add((ModuleEnum)i, rows[i]);
            }
        }

        [SingletonData("InitEventListener")]
        public override void InitEventListener()
        {
            MessageManager.Instance.AddListener(StageEventHandler, "Stage");
        }

        [SingletonData("NewHeroData")]
        public override void InitNewHeroData()
        {
            UnlockedModuleList.Clear();
            RefreshUnlockedModules();
        }

        [SingletonData("LoadData", new string[] { "IxdeZo.User.LoadCurHero" })]
        public void Load()
        {
            RefreshUnlockedModules();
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
