using LitJson;

namespace IxdeZo.Data
{
    /// <summary>
    /// Reading a field of a JSON object as text.
    /// </summary>
    public static class JsonDataExtension
    {
        /// <summary>
        /// The field's value as text; a missing key throws.
        /// </summary>
        public static string GetString(this JsonData data, string key)
        {
            return data[key].ToString();
        }
    }
}
