using CodeStage.AntiCheat.ObscuredTypes;

namespace IxdeZo.Data
{
    /// <summary>
    /// The server's state of the current world boss: its type, level and HP left and in total.
    /// </summary>
    public class WorldBossSimpleData
    {
        public int BossType;
        public int BossID;
        public ObscuredDouble HPRemain;
        public ObscuredDouble totalHP;
    }
}
