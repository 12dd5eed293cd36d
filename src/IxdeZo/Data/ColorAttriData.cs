namespace IxdeZo.Data
{
    /// <summary>
    /// One row of a color attribute table: one hero class's attributes at a quality level.
    /// </summary>
    [System.Serializable]
    public class ColorAttriData
    {
        public float Strength;
        public float Agility;
        public float Intelligence;
        public float Spirit;
        public float Stamina;
        public float Luck;
        public int QualityLevel; // unique within one class's table
    }
}
