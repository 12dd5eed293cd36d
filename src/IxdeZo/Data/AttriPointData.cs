namespace IxdeZo.Data
{
    /// <summary>
    /// One row of the attribute point table.
    /// </summary>
    [System.Serializable]
    public class AttriPointData
    {
        public SLAttri Attri;
        public float Point;
    }
}
