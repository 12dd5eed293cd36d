/*
 * Copies the prize columns of a WorldBossAttendRewardData row and keeps the two amounts as
 * ObscuredInt rather than plain ints; the damage threshold NeedValue is not carried over.
 */
using CodeStage.AntiCheat.ObscuredTypes;

namespace IxdeZo.Data
{
    /// <summary>
    /// The prizes of a WorldBossAttendRewardData row, with the prize amounts held obscured.
    /// </summary>
    public class WorldBossAttendRewardDataObscured
    {
        public string PrizeType1;
        public int PrizeID1;
        public ObscuredInt PrizeValue1;
        public string PrizeType2;
        public int PrizeID2;
        public ObscuredInt PrizeValue2;

        public WorldBossAttendRewardDataObscured(WorldBossAttendRewardData data)
        {
            PrizeType1 = data.PrizeType1;
            PrizeID1 = data.PrizeID1;
            // The plain int converts implicitly to ObscuredInt when it is assigned.
            PrizeValue1 = data.PrizeValue1;
            PrizeType2 = data.PrizeType2;
            PrizeID2 = data.PrizeID2;
            PrizeValue2 = data.PrizeValue2;
        }
    }
}
