namespace IxdeZo.Data
{
    /// <summary>
    /// One row of the equipment color table: a color's attribute ratio, melt value and melt chance.
    /// </summary>
    [System.Serializable]
    public class ColorRelateData
    {
        public string ColorType; // an EquipColor name, once per color
        public float RatioValue;
        public int MeltValue;
        public float NewEquipChance;
    }
}
