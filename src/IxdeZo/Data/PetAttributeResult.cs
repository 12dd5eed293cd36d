/*
 * Plain result record of a slot, a rank-up flag and a refine-pill count.
 */
namespace IxdeZo.Data
{
    public class PetAttributeResult
    {
        public int SlotID;//槽位號（1-6）
        public bool IsLevelUp;//是否升階
        public int RefineNum;//消息的洗練丹數量
    }
}
