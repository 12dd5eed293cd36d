using CodeStage.AntiCheat.ObscuredTypes;

namespace IxdeZo.Data
{
    /// <summary>
    /// The server's state of one guild boss: its HP left and in total, and whether it is defeated.
    /// </summary>
    public class GuildBossSimpleData
    {
        public int BossID;
        public ObscuredFloat HPRemain;
        public bool IsDefeated;
        public ObscuredFloat totalHP;
    }
}
