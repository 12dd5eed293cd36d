/*
 * Three things drive the redraws: opening the window, every event on "Stage", and each frame.
 * RefreshUI runs on opening and on each "Stage" event, and redraws the stage name, the boss state
 * and the three skill buttons. The listener is added and removed through InitEventListener and
 * RemoveEventListener, not in OnInitialize. The HP labels are not driven by events: Update
 * rewrites them every frame from RoleManager's hero and its current enemy.
 */
using System.Collections;
using FensaVel.UI;
using IxdeZo.Data;
using IxdeZo.Role;
using IxdeZo.Utils;
using UnityEngine;

namespace IxdeZo.UI
{
    /// <summary>
    /// The battle's window: the current stage, the hero's and its enemy's HP, the kill count or the
    /// boss challenge button (ChallengeBossStateUI), the tip of a lost boss fight
    /// (StageFailSoftTipUI), the hero's slotted skills (BtnSkillUI), the fast fight
    /// (FastFightPopup) and the button back to the main hub.
    /// </summary>
    public class FightWindowUI : MMUIBaseWindow
    {
        private UILabel label_stageName;
        private UILabel label_heroHp;
        private UILabel label_enemyHp;
        private ChallengeBossStateUI challengeBossState;
        private GameObject stageFailSoftTip;
        private GameObject btn_castle;
        private GameObject btn_fastFight;
        /// <summary>
        /// Element i shows skill slot i + 1 of the hero's SkillSlotInfo.
        /// </summary>
        private BtnSkillUI[] btn_skills;

        public override void LoadContent()
        {
            base.LoadContent();
            label_stageName = MMUIHelper.FindDeepChild<UILabel>(gameObject, "label_stageName");
            label_heroHp = MMUIHelper.FindDeepChild<UILabel>(gameObject, "label_heroHp");
            label_enemyHp = MMUIHelper.FindDeepChild<UILabel>(gameObject, "label_enemyHp");
            challengeBossState = MMUIHelper.FindDeepChild<ChallengeBossStateUI>(gameObject, "ChallengeBossState");
            stageFailSoftTip = MMUIHelper.FindDeepChild(gameObject, "StageFailSoftTip").gameObject;
            btn_castle = MMUIHelper.FindDeepChild(gameObject, "btn_castle").gameObject;
            btn_fastFight = MMUIHelper.FindDeepChild(gameObject, "btn_fastFight").gameObject;
            btn_skills = new[] { MMUIHelper.FindDeepChild<BtnSkillUI>(gameObject, "btn_skill1"), MMUIHelper.FindDeepChild<BtnSkillUI>(gameObject, "btn_skill2"), MMUIHelper.FindDeepChild<BtnSkillUI>(gameObject, "btn_skill3") };
        }

        public override void OnInitialize()
        {
            base.OnInitialize();
            // Opens CastleWindow; this handler does not close the fight window.
            UIEventListener.Get(btn_castle).onClick = go => Singleton<MMUIManager>.Instance.OpenWindow("CastleWindow");
            UIEventListener.Get(btn_fastFight).onClick = go => JumpHelper.JumpTo("FastFightPopup");
        }

        public override void InitEventListener()
        {
            Singleton<MessageManager>.Instance.AddListener(StageEventHandler, "Stage");
        }

        public override void RemoveEventListener()
        {
            Singleton<MessageManager>.Instance.RemoveListener(StageEventHandler, "Stage");
        }

        public override void OnWindowOpen(Hashtable hash, MMUIWindowInfo windowInfoData)
        {
            base.OnWindowOpen(hash, windowInfoData);
            RefreshUI();
        }

        private void StageEventHandler(string key, Hashtable hash)
        {
            // This class only ever shows the fail tip: it is set active here and never set
            // inactive in this file.
            if (key == "StageFail")
            {
                stageFailSoftTip.SetActive(true);
            }
            // Every key on "Stage" redraws the window, including keys that change nothing.
            RefreshUI();
            // The shake runs after RefreshUI has refreshed challengeBossState for this kill.
            if (key == "NormalMonsterKill")
            {
                challengeBossState.ShakeKillLabel();
            }
        }

        private void RefreshUI()
        {
            label_stageName.text = Singleton<StageManager>.Instance.CurrentStage.LocalName;
            challengeBossState.RefreshState();
            for (int i = 0; i < btn_skills.Length; i++)
            {
                SkillInfo skill;
                // An empty slot leaves skill null. The button still stays active and is given
                // null.
                User.Me.CurHero.SkillSlotInfo.TryGetValue(i + 1, out skill);
                btn_skills[i].gameObject.SetActive(true);
                btn_skills[i].SetSkillInfo(skill);
            }
        }

        /// <summary>
        /// Runs every frame while the window is enabled. When there is no hero, the labels keep
        /// their last text.
        /// </summary>
        private void Update()
        {
            RoleCpt hero = Singleton<RoleManager>.Instance.Me;
            if (hero != null)
            {
                // The cast to int drops any fraction, so an HP of 99.7 shows as 99.
                label_heroHp.text = MMUIHelper.BuildString(hero.RoleBehaviorData.RoleName, " ", (int)hero.CurHP);
                // With no enemy, the label is blanked instead of keeping the last enemy's HP.
                label_enemyHp.text = hero.Enemy == null ? string.Empty : MMUIHelper.BuildString(hero.Enemy.RoleBehaviorData.RoleName, " ", (int)hero.Enemy.CurHP);
            }
        }
    }
}
