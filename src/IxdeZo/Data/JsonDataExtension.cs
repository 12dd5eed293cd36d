using LitJson;

namespace IxdeZo.Data
{
    /// <summary>
    /// Reading a field of a JSON object as text, a value as a number.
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

        /// <summary>
        /// The value (a number, or a number as text) as a float.
        /// </summary>
        public static float ToFloat(this JsonData data)
        {
            return data.ToString().ToFloat();
        }

        /// <summary>
        /// The value (a number, or a number as text) as an int.
        /// </summary>
        public static int ToInt(this JsonData data)
        {
            return int.Parse(data.ToString());
        }
    }
}
