using System.Collections.Generic;
using LitJson;

namespace IxdeZo.Data
{
    /// <summary>
    /// Turns objects into JSON text and back with LitJson's JsonMapper.
    /// </summary>
    public static class JsonHelper
    {
        /// <summary>
        /// The object as JSON text. A plain value (a string, a number) is written as it is, so the
        /// writer's check that the text starts with an object or array is turned off.
        /// </summary>
        public static string Serialize(object obj)
        {
            JsonWriter writer = new JsonWriter();
            writer.Validate = false;
            JsonMapper.ToJson(obj, writer);
            return writer.ToString();
        }

        public static T Deserialize<T>(string json)
        {
            return JsonMapper.ToObject<T>(json);
        }

        /// <summary>
        /// A JSON array read as a list of T.
        /// </summary>
        public static List<T> JsonToClasses<T>(string json)
        {
            return JsonMapper.ToObject<List<T>>(json);
        }
    }
}
