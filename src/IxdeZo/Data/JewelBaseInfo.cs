namespace IxdeZo.Data
{
    /// <summary>
    /// One kind of jewel: its type, effect and level, from which JewelUIUtil names its sprites.
    /// </summary>
    public class JewelBaseInfo
    {
        public int Level;
        public JewelType ThisJewelType;
        public JewelEffectType JewelEffectlType;
    }
}
