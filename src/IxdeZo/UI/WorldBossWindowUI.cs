/*
 * Shows six WorldBossManager values in labels and wires six buttons to manager calls or windows.
 * LoadContent finds the labels, OnInitialize registers the "Data" listener and the buttons, and
 * RefreshUI copies the manager's current values into the labels on open and whenever a
 * "RefreshWorldBossData" or "CourageEssence" event arrives while the window is shown. The button
 * handlers never write the labels themselves; new values appear only through those events.
 */
using System.Collections;
using FensaVel.UI;
using IxdeZo.Data;
using IxdeZo.Stage;
using UnityEngine;

namespace IxdeZo.UI
{
    /// <summary>
    /// The world boss window (WorldBossManager.OpenBaseWindow): the current boss's remaining HP, the
    /// hero's tries, damage, rank, encouragements and courage essence from getWorldBossModuleData.
    /// btn_challenge starts the fight (none while another challenge runs; with no tries left it is
    /// refused), btn_damage and btn_loot ask for the ranks (WorldBossDamagePopup, WorldBossLootPopup),
    /// btn_encourage buys an encouragement (ten at most, for its diamonds), btn_store opens the
    /// store's world boss page and btn_back the hub.
    /// </summary>
    public class WorldBossWindowUI : MMUIBaseWindow
    {
        private UILabel label_bossHp;
        private UILabel label_chance;
        private UILabel label_myDamage;
        private UILabel label_myRank;
        private UILabel label_encourage;
        private UILabel label_courage;

        public override void LoadContent()
        {
            label_bossHp = MMUIHelper.FindDeepChild<UILabel>(gameObject, "label_bossHp");
            label_chance = MMUIHelper.FindDeepChild<UILabel>(gameObject, "label_chance");
            label_myDamage = MMUIHelper.FindDeepChild<UILabel>(gameObject, "label_myDamage");
            label_myRank = MMUIHelper.FindDeepChild<UILabel>(gameObject, "label_myRank");
            label_encourage = MMUIHelper.FindDeepChild<UILabel>(gameObject, "label_encourage");
            label_courage = MMUIHelper.FindDeepChild<UILabel>(gameObject, "label_courage");
        }

        public override void OnInitialize()
        {
            base.OnInitialize();
            MessageManager.Instance.AddListener(EventHandler, "Data");
            // The manager is taken once and captured by the handlers below; each handler reads its
            // counts at click time.
            WorldBossManager boss = WorldBossManager.Instance;
            OnClick("btn_challenge", delegate
            {
                // Tries are checked first, so with none left the message shows even if another
                // challenge runs; with tries left, GetChallengeAvailable decides, and its refusal
                // shows nothing from this window.
                if (boss.ChallengeChanceRemain == 0)
                {
                    MessageHelper.ShowShortMessage(LocalizationHelper.FormatString("LOCAL_TEXT_CS_583"));
                }
                else if (StageShell.Instance.GetChallengeAvailable())
                {
                    // The level fought is CurSelectWorldBoss's LevelID, not read from
                    // CurWorldBossData.
                    boss.StartWorldBossFight(boss.CurSelectWorldBoss.LevelID);
                }
            });
            OnClick("btn_damage", delegate { boss.AskForWorldBossRankData(); });
            OnClick("btn_loot", delegate { boss.AskForWorldBossGuildRankData(); });
            OnClick("btn_encourage", delegate
            {
                // The cap is checked before the cost lookup, so EncourageCount indexes the cost
                // table only while below 10; the table needs rows for counts 0 to 9.
                if (boss.EncourageCount == 10)
                {
                    MessageHelper.ShowShortMessage(LocalizationHelper.FormatString("LOCAL_TEXT_CS_587"));
                }
                else if (User.Me.CurHero.Diamond < LocalData.Instance.GuildBossEncourageCostDataList[boss.EncourageCount].CurCost)
                {
                    MessageHelper.ShowShortMessage(LocalizationHelper.FormatString("LOCAL_TEXT_CS_437"));
                }
                else
                {
                    // Reached only under the cap and with at least the current row's CurCost in
                    // diamonds (with EncourageCount 3, row 3); no diamonds are taken here.
                    boss.EncourageWorldBossFight();
                }
            });
            // StoreWindow gets Page "WorldBoss" and Source "WorldBossWindow"; this window is not
            // closed here.
            OnClick("btn_store", delegate { MMUIManager.Instance.OpenWindow("StoreWindow", MMUIHelper.Hash("Page", "WorldBoss", "Source", "WorldBossWindow")); });
            OnClick("btn_back", delegate
            {
                MMUIManager.Instance.CloseWindow("WorldBossWindow");
                MMUIManager.Instance.OpenWindow("CastleWindow");
            });
        }

        /// <summary>
        /// The delegate is assigned, not added, so it replaces any earlier onClick of that child.
        /// </summary>
        private void OnClick(string button, UIEventListener.VoidDelegate action)
        {
            UIEventListener.Get(MMUIHelper.FindDeepChild(gameObject, button).gameObject).onClick = action;
        }

        public override void OnWindowOpen(Hashtable hash, MMUIWindowInfo windowInfoData)
        {
            base.OnWindowOpen(hash, windowInfoData);
            RefreshUI();
        }

        private void EventHandler(string key, Hashtable hash)
        {
            // Either key refreshes all six labels, not just the changed value.
            if (gameObject.activeSelf && (key == "RefreshWorldBossData" || key == "CourageEssence"))
            {
                RefreshUI();
            }
        }

        private void RefreshUI()
        {
            WorldBossManager boss = WorldBossManager.Instance;
            // Remaining over total, for example 3500/10000; the other labels show the manager's
            // numbers as plain text.
            label_bossHp.text = boss.CurWorldBossData.HPRemain + "/" + boss.CurWorldBossData.totalHP;
            label_chance.text = boss.ChallengeChanceRemain.ToString();
            label_myDamage.text = boss.MyTotalDamage.ToString();
            label_myRank.text = boss.MyCurRank.ToString();
            label_encourage.text = boss.EncourageCount.ToString();
            label_courage.text = boss.MyCourageEssenceNumber.ToString();
        }
    }
}
