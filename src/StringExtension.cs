using System.Globalization;

/// <summary>
/// Conversions of the game's texts, called as extension methods.
/// </summary>
public static class StringExtension
{
    /// <summary>
    /// The text as a number with "." as the decimal point, e.g. "0.8".
    /// </summary>
    public static float ToFloat(this string text)
    {
        return float.Parse(text, CultureInfo.InvariantCulture);
    }
}
