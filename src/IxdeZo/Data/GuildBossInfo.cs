using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

namespace IxdeZo.Data
{
    /// <summary>
    /// A guild boss level from the guild boss table: its boss, the level it fights at and its
    /// three kill prizes.
    /// </summary>
    public class GuildBossInfo
    {
        public int LevelID;
        public int BOSSID;
        public int BOSSLevel;
        public string PrizeType1;
        public ObscuredInt PrizeValue1;
        public int PrizeID1;
        public string PrizeType2;
        public ObscuredInt PrizeValue2;
        public int PrizeID2;
        public string PrizeType3;
        public ObscuredInt PrizeValue3;
        public int PrizeID3;
        public int UltraID;
        public Dictionary<FashionPos, int> FashionData = new Dictionary<FashionPos, int>();

        public GuildBossInfo(GuildBossData data)
        {
            LevelID = data.LevelID;
            BOSSID = data.BOSSID;
            BOSSLevel = data.BOSSLevel;
            PrizeType1 = data.PrizeType1;
            PrizeValue1 = data.PrizeValue1;
            PrizeID1 = data.PrizeID1;
            PrizeType2 = data.PrizeType2;
            PrizeValue2 = data.PrizeValue2;
            PrizeID2 = data.PrizeID2;
            PrizeType3 = data.PrizeType3;
            PrizeValue3 = data.PrizeValue3;
            PrizeID3 = data.PrizeID3;
            UltraID = data.UltraID;
        }

        /// <summary>
        /// A copy of the boss's monster (BOSSID).
        /// </summary>
        public MonsterInfo GetGuildBoss()
        {
            return Singleton<MonsterManager>.Instance.GetMonsterCopyByID(BOSSID);
        }
    }
}
