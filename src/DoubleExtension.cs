/// <summary>
/// Conversions of numbers, called as extension methods.
/// </summary>
public static class DoubleExtension
{
    /// <summary>
    /// The number without its fraction, e.g. 3.7 gives 3.
    /// </summary>
    public static int ToInt(this double value)
    {
        return (int)value;
    }
}
