namespace IxdeZo.Data
{
    /// <summary>
    /// One row of the genius draw table.
    /// </summary>
    [System.Serializable]
    public class GeniusRandomClass : RandomObject
    {
        public RandomType Type;
    }
}
