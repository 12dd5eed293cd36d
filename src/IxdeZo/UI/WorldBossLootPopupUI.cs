/*
 * Rebuilds two lists from LocalData each time the window opens, and each time a
 * "refreshWorldBossLoot" event arrives on the "Data" channel while it is shown. LoadContent finds
 * the two content parents, OnInitialize registers the listener and the close button, and RefreshUI
 * empties both parents before cloning the killColumn and prizeLine prefabs into them, so a refresh
 * replaces the rows instead of adding to them.
 */
using System.Collections;
using FensaVel.UI;
using IxdeZo.Data;
using UnityEngine;

namespace IxdeZo.UI
{
    /// <summary>
    /// The world boss's loot (after getWorldBossGuildRankData): one kill reward column a boss level
    /// (killColumn_LEVEL; a level below the current boss's is reached and may be taken once), and one
    /// rank prize line a row of the rank reward table (prizeLine_I).
    /// </summary>
    public class WorldBossLootPopupUI : MMUIBaseWindow
    {
        /// <summary>
        /// Templates that RefreshUI clones, one clone per data row.
        /// </summary>
        public GameObject killColumn;
        public GameObject prizeLine;

        private Transform killContent;
        private Transform rankContent;

        public override void LoadContent()
        {
            killContent = MMUIHelper.FindDeepChild(gameObject, "killContent");
            rankContent = MMUIHelper.FindDeepChild(gameObject, "rankContent");
        }

        public override void OnInitialize()
        {
            base.OnInitialize();
            MessageManager.Instance.AddListener(EventHandler, "Data");
            UIEventListener.Get(MMUIHelper.FindDeepChild(gameObject, "closeBtn").gameObject).onClick = delegate
            {
                MMUIManager.Instance.CloseWindow("WorldBossLootPopup");
            };
        }

        public override void OnWindowOpen(Hashtable hash, MMUIWindowInfo windowInfoData)
        {
            base.OnWindowOpen(hash, windowInfoData);
            RefreshUI();
        }

        private void EventHandler(string key, Hashtable hash)
        {
            // The activeSelf check keeps a hidden window from rebuilding; OnWindowOpen rebuilds it
            // when it is shown again.
            if (gameObject.activeSelf && key == "refreshWorldBossLoot")
            {
                RefreshUI();
            }
        }

        private void RefreshUI()
        {
            // Emptying first keeps a second refresh from doubling the rows.
            MMUIHelper.DestroyAllChildren(killContent);
            MMUIHelper.DestroyAllChildren(rankContent);
            foreach (WorldBossData data in LocalData.Instance.WorldBossDataList)
            {
                GameObject column = Instantiate(killColumn);
                column.name = "killColumn_" + data.LevelID;
                column.transform.SetParent(killContent);
                // The flag is true when the current boss's BossID is greater than the row's
                // LevelID: with BossID 3, levels 1 and 2 get true and level 3 gets false.
                column.GetComponent<WorldBossKillRewardColumnUI>().InitializeMailColumn(data, WorldBossManager.Instance.CurWorldBossData.BossID > data.LevelID);
            }
            for (int i = 0; i < LocalData.Instance.WorldBossRankRewardDataList.Count; i++)
            {
                GameObject line = Instantiate(prizeLine);
                line.name = "prizeLine_" + i;
                line.transform.SetParent(rankContent);
                // Init gets the row's data and its index in WorldBossRankRewardDataList, starting
                // at 0.
                line.GetComponent<WorldBossRankPrizeLineUI>().Init(LocalData.Instance.WorldBossRankRewardDataList[i], i);
            }
        }
    }
}
