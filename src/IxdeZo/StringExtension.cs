namespace IxdeZo
{
    /// <summary>
    /// A localization key's text, called on the key: "KEY".FormatString().
    /// </summary>
    public static class StringExtension
    {
        public static string FormatString(this string formatTag, params object[] args)
        {
            return LocalizationHelper.FormatString(formatTag, args);
        }
    }
}
