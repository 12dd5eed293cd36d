/*
 * Serializable per-quality record holding a skill bonus value plus refine and evolution level
 * caps.
 */
using System;
namespace IxdeZo.Data
{
    [Serializable]
    public class PetSkillPowerData
    {
        public string Quality;//品质
        public int Value;//技能力加成值
        public int RefineMaxLevel;//洗练等级上限
        public int RankMaxLevel;//进化等级上限
    }
}
