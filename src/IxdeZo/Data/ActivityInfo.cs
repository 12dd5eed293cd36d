namespace IxdeZo.Data
{
    /// <summary>
    /// One activity's details. Para1 is its first parameter as text, e.g. the price factor of a
    /// discount ("0.8").
    /// </summary>
    public class ActivityInfo
    {
        public string Para1;
    }
}
