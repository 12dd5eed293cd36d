using CodeStage.AntiCheat.ObscuredTypes;

namespace IxdeZo.Data
{
    /// <summary>
    /// A guild boss total damage reward row, with the damage and the prize amounts held obscured:
    /// the damage to reach and up to three prizes (type name, id, amount; amount 0 is no prize).
    /// </summary>
    public class GuildBossTotalDamageRewardDataObscured
    {
        public int ID;
        public ObscuredInt DamageValue;
        public string PrizeType1;
        public int PrizeID1;
        public ObscuredInt PrizeValue1;
        public string PrizeType2;
        public int PrizeID2;
        public ObscuredInt PrizeValue2;
        public string PrizeType3;
        public int PrizeID3;
        public ObscuredInt PrizeValue3;
    }
}
