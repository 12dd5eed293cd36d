using CodeStage.AntiCheat.ObscuredTypes;

namespace IxdeZo.Data
{
    /// <summary>
    /// An EncourageCostData row with its diamond cost held obscured.
    /// </summary>
    public class EncourageCostDataObscured
    {
        public ObscuredInt CurCost;

        public EncourageCostDataObscured(EncourageCostData data)
        {
            CurCost = data.CurCost;
        }
    }
}
