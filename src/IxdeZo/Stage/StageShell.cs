using System.Collections;
using FensaVel.UI;

namespace IxdeZo.Stage
{
    /// <summary>
    /// The shell of the battle stage: which special fight the hero is in. The battle itself is not in
    /// this program; starting a fight opens the FightWindow.
    /// </summary>
    public class StageShell : IxdeZo.Utils.Singleton<StageShell>
    {
        public bool m_FightingDungeonBoss;
        private bool m_FightingPVP;
        private bool m_FightingWorldBoss;
        private bool m_FightingGuildBoss;

        /// <summary>
        /// A fight ends with its clear event on the "Stage" channel.
        /// </summary>
        [SingletonData("InitEventListener")]
        public override void InitEventListener()
        {
            MessageManager.Instance.AddListener(StageEventHandler, "Stage");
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
            MMUIManager.Instance.OpenWindow("FightWindow");
        }

        public void StartWorldBossFight()
        {
            m_FightingWorldBoss = true;
            MMUIManager.Instance.OpenWindow("FightWindow");
        }

        public void StartGuildBossFight()
        {
            m_FightingGuildBoss = true;
            MMUIManager.Instance.OpenWindow("FightWindow");
        }
    }
}
