using System.Collections;
using System.Collections.Generic;
using FensaVel.UI;
using IxdeZo.Data;
using IxdeZo.Role;
using IxdeZo.Skill;

namespace IxdeZo.Stage
{
    /// <summary>
    /// The shell of the battle stage: which fight the hero is in. From the game's start the hero
    /// fights the current stage's monsters one after another; the stage boss, a dungeon boss, a PvP
    /// opponent, the world boss, the guild boss and a secret realm's layer are fights of their own,
    /// and each end leads back to the stage's monsters. Starting a PvP, world boss or guild boss
    /// fight opens the FightWindow.
    /// </summary>
    public class StageShell : IxdeZo.Utils.Singleton<StageShell>
    {
        public bool m_FightingDungeonBoss;
        private bool m_FightingPVP;
        private bool m_FightingWorldBoss;
        private bool m_FightingGuildBoss;
        private float fightTimeLeft;

        public RoleManagerLogic RoleManagerLogic = new RoleManagerLogic();

        /// <summary>
        /// The dungeon's boss and its level, which the dungeon sets before StartDungeonBossFight.
        /// </summary>
        public MonsterInfo DungeonBoss;
        public int DungeonBossLevel;

        private static EStageState State
        {
            get { return Singleton<StageStateManager>.Instance.CurStageState; }
            set { Singleton<StageStateManager>.Instance.CurStageState = value; }
        }

        public bool FightAnyBoss
        {
            get { return State != EStageState.Normal && State != EStageState.Prepare; }
        }

        /// <summary>
        /// A fight ends with its clear event on the "Stage" channel; a skill slotted on "Data"
        /// goes into the hero's role.
        /// </summary>
        [SingletonData("InitEventListener")]
        public override void InitEventListener()
        {
            MessageManager.Instance.AddListener(StageEventHandler, "Stage");
            MessageManager.Instance.AddListener(DataEventHandler, "Data");
        }

        /// <summary>
        /// A skill slotted ("EquipSkill") may be cast at once: the fighting hero takes its role anew,
        /// as it would for its next enemy.
        /// </summary>
        private void DataEventHandler(string key, Hashtable hash)
        {
            if (key == "EquipSkill")
            {
                NewHeroRole();
                Singleton<RoleManager>.Instance.Me.RoleBehaviorData = RoleDataManager.Me;
            }
        }

        private void StageEventHandler(string key, Hashtable hash)
        {
            if (key == "PvpClear")
            {
                m_FightingPVP = false;
            }
            if (key == "WorldBossClear")
            {
                m_FightingWorldBoss = false;
            }
            if (key == "GuildBossClear")
            {
                m_FightingGuildBoss = false;
            }
        }

        /// <summary>
        /// A new challenge may start only while no PvP, world boss or guild boss fight is running.
        /// A dungeon boss fight does not block it; callers check m_FightingDungeonBoss themselves.
        /// </summary>
        public bool GetChallengeAvailable()
        {
            return !m_FightingPVP && !m_FightingWorldBoss && !m_FightingGuildBoss;
        }

        public void StartPVPFight()
        {
            m_FightingPVP = true;
            State = EStageState.ChallengePVP;
            Fight(RoleDataManager.FromHero(Singleton<PvpManager>.Instance.CurrentOpponent, RoleTypeEnum.Enemy));
            MMUIManager.Instance.OpenWindow("FightWindow");
        }

        /// <summary>
        /// The world boss is the monster whose ID is the chosen boss's LevelID; the fight lasts
        /// Config.BossFightSeconds.
        /// </summary>
        public void StartWorldBossFight()
        {
            m_FightingWorldBoss = true;
            State = EStageState.ChallengeWorldBoss;
            FightBoss(Singleton<MonsterManager>.Instance.GetMonsterCopyByID(WorldBossManager.Instance.CurSelectWorldBoss.LevelID), StageManager.Instance.CurrentStage.MonLevel);
            MMUIManager.Instance.OpenWindow("FightWindow");
        }

        /// <summary>
        /// The guild boss is the chosen boss's monster at its BOSSLevel; the fight lasts
        /// Config.BossFightSeconds.
        /// </summary>
        public void StartGuildBossFight()
        {
            m_FightingGuildBoss = true;
            State = EStageState.ChallengeGuildBoss;
            GuildBossInfo boss = Singleton<GuildDataManager>.Instance.CurSelectGuildBoss;
            FightBoss(boss.GetGuildBoss(), boss.BOSSLevel);
            MMUIManager.Instance.OpenWindow("FightWindow");
        }

        public void StartBossFight()
        {
            State = EStageState.ChallengeBoss;
            TimeDebugHelper.Mark("BossFight", "Begin");
            StageInfo stage = StageManager.Instance.CurrentStage;
            FightBoss(Singleton<MonsterManager>.Instance.GetMonsterCopyByID(stage.BossId), stage.MonLevel);
        }

        public void StartDungeonBossFight()
        {
            m_FightingDungeonBoss = true;
            State = EStageState.ChallengeDungeonBoss;
            FightBoss(DungeonBoss, DungeonBossLevel);
            MMUIManager.Instance.OpenWindow("BossShowPopup", MMUIHelper.Hash("isDungeon", true));
        }

        /// <summary>
        /// The chosen secret realm's layer: the hero and the team mate's hero against the layer's
        /// monsters and then its boss.
        /// </summary>
        public void StartSecretFight()
        {
            State = EStageState.ChallengeSecret;
            NewHeroRole();
            List<RoleData> enemies = RoleManagerLogic.GiveMeSomeSecretMonster();
            enemies.AddRange(RoleManagerLogic.GiveMeSecretBoss());
            Singleton<RoleManager>.Instance.SetRoles(RoleDataManager.Me, enemies, RoleManagerLogic.GiveMeFriendHero());
        }

        /// <summary>
        /// Quitting a realm fight loses it.
        /// </summary>
        public void QuitSecretFight()
        {
            if (State == EStageState.ChallengeSecret)
            {
                EndFight(false);
            }
        }

        /// <summary>
        /// The stage's monsters, one at a time: counted kills while the state is Normal, and after a
        /// lost boss fight (auto challenge off) the state waits in Prepare for the challenge button.
        /// </summary>
        public void StartStageFight()
        {
            StageManager stages = StageManager.Instance;
            State = stages.isAutoChallenge ? EStageState.Normal : EStageState.Prepare;
            NewHeroRole();
            Singleton<RoleManager>.Instance.SetRoles(RoleDataManager.Me, new List<RoleData>
            {
                RoleDataManager.FromMonster(Singleton<MonsterManager>.Instance.GetMonsterCopyByID(stages.CurrentStage.MonsterId), stages.CurrentStage.MonLevel)
            });
        }

        /// <summary>
        /// The hero's role for the next enemy; the skills it had go on cooling down. Its power is
        /// counted with it ("TotalPower").
        /// </summary>
        private static void NewHeroRole()
        {
            RoleData hero = RoleDataManager.FromHero(User.Me.CurHero, RoleTypeEnum.Hero);
            hero.Skills = hero.Skills.ConvertAll(s => RoleDataManager.Me.Skills.Find(old => old.SkillBaseData == s.SkillBaseData) ?? s);
            RoleDataManager.Me = hero;
            Singleton<MessageManager>.Instance.CastEvent("TotalPower", "Attri");
        }

        private void FightBoss(MonsterInfo boss, int level)
        {
            Fight(RoleDataManager.FromMonster(boss, level));
        }

        private void Fight(RoleData enemy)
        {
            fightTimeLeft = Singleton<Config>.Instance.BossFightSeconds;
            NewHeroRole();
            Singleton<RoleManager>.Instance.SetRoles(RoleDataManager.Me, new List<RoleData> { enemy });
        }

        /// <summary>
        /// The hero's damage counts for PvP ("Data" PvpDamageAccount), the world boss and the guild
        /// boss.
        /// </summary>
        public void OnHeroDamage(float damage)
        {
            switch (State)
            {
                case EStageState.ChallengePVP:
                    Singleton<MessageManager>.Instance.CastEvent("Data", "PvpDamageAccount", MMUIHelper.Hash("newValue", damage));
                    break;
                case EStageState.ChallengeWorldBoss:
                    WorldBossManager.Instance.LastFightDamageCount += damage;
                    break;
                case EStageState.ChallengeGuildBoss:
                    Singleton<GuildDataManager>.Instance.FightDamageCount += (int)damage;
                    break;
            }
        }

        /// <summary>
        /// The hero's frame: a world or guild boss fight ends when its time is up.
        /// </summary>
        public void UpdateFight(float deltaTime)
        {
            if (State == EStageState.ChallengeWorldBoss || State == EStageState.ChallengeGuildBoss)
            {
                fightTimeLeft -= deltaTime;
                if (fightTimeLeft <= 0f)
                {
                    EndFight(false);
                }
            }
        }

        public void OnEnemiesDead()
        {
            if (State == EStageState.Normal || State == EStageState.Prepare)
            {
                Singleton<MessageManager>.Instance.CastEvent("Stage", "NormalMonsterKill");
                // The tenth kill may have started the boss fight already.
                if (State == EStageState.Normal || State == EStageState.Prepare)
                {
                    StartStageFight();
                }
                return;
            }
            EndFight(true);
        }

        public void OnHeroDead()
        {
            if (State == EStageState.Normal || State == EStageState.Prepare)
            {
                Singleton<MessageManager>.Instance.CastEvent("Stage", "Reborn_hero");
                StartStageFight();
                return;
            }
            EndFight(false);
        }

        private void EndFight(bool isWin)
        {
            EStageState state = State;
            State = EStageState.Normal;
            switch (state)
            {
                case EStageState.ChallengeBoss:
                    TimeDebugHelper.Mark("BossFight", "End");
                    if (isWin)
                    {
                        StageManager.Instance.OnStageClear();
                    }
                    else
                    {
                        // The lost boss waits for the challenge button, as the fail's listeners see.
                        State = EStageState.Prepare;
                        Singleton<MessageManager>.Instance.CastEvent("Stage", "StageFail");
                    }
                    break;
                case EStageState.ChallengeDungeonBoss:
                    m_FightingDungeonBoss = false;
                    Singleton<MessageManager>.Instance.CastEvent("Stage", "DungeonBossClear", MMUIHelper.Hash("newValue", isWin));
                    break;
                case EStageState.ChallengePVP:
                    Singleton<PvpManager>.Instance.EndPvp(Singleton<PvpManager>.Instance.CurrentOpponent, isWin);
                    break;
                case EStageState.ChallengeWorldBoss:
                    WorldBossManager.Instance.EndWorldBossFight();
                    break;
                case EStageState.ChallengeGuildBoss:
                    Singleton<GuildDataManager>.Instance.EndGuildBossFight();
                    break;
                case EStageState.ChallengeSecret:
                    Singleton<SecretStageManager>.Instance.EndSecretFight(isWin);
                    break;
            }
            StartStageFight();
        }
    }
}
