/*
 * Copies a GuildBossTotalDamageRewardData row field by field. The damage threshold becomes an
 * ObscuredDouble and the three prize amounts become ObscuredInt, while the ID and the prize type
 * names and IDs stay plain.
 */
using CodeStage.AntiCheat.ObscuredTypes;

namespace IxdeZo.Data
{
    /// <summary>
    /// A GuildBossTotalDamageRewardData row, with the damage and prize amounts held obscured.
    /// </summary>
    public class GuildBossTotalDamageRewardDataObscured
    {
        public int ID;
        public ObscuredDouble DamageValue;
        public string PrizeType1;
        public int PrizeID1;
        public ObscuredInt PrizeValue1;
        public string PrizeType2;
        public int PrizeID2;
        public ObscuredInt PrizeValue2;
        public string PrizeType3;
        public int PrizeID3;
        public ObscuredInt PrizeValue3;

        public GuildBossTotalDamageRewardDataObscured(GuildBossTotalDamageRewardData data)
        {
            ID = data.ID;
            // The double threshold converts implicitly to ObscuredDouble, so comparing it with the
            // guild's total damage still reads a double. The ID keeps the table's count from 1.
            DamageValue = data.DamageValue;
            PrizeType1 = data.PrizeType1;
            PrizeID1 = data.PrizeID1;
            PrizeValue1 = data.PrizeValue1;
            PrizeType2 = data.PrizeType2;
            PrizeID2 = data.PrizeID2;
            PrizeValue2 = data.PrizeValue2;
            PrizeType3 = data.PrizeType3;
            PrizeID3 = data.PrizeID3;
            PrizeValue3 = data.PrizeValue3;
        }
    }
}
