namespace IxdeZo.Data
{
    /// <summary>
    /// One row of the item draw table.
    /// </summary>
    [System.Serializable]
    public class ItemRandomClass : RandomObject
    {
        public RandomType Type;
    }
}
