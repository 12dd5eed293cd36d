namespace IxdeZo.Data
{
    /// <summary>
    /// One row of the store discount table: a discount and its label, picked by weight.
    /// </summary>
    [System.Serializable]
    public class DisCountRandomClass : RandomObject
    {
        public float DiscountNum;
        public string DiscountLabel;
    }
}
