using LitJson;

namespace IxdeZo.Data
{
    /// <summary>
    /// Reading a JSON value as a number.
    /// </summary>
    public static class JsonDataExtension
    {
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
