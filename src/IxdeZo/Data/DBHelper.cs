using System.Collections.Generic;

namespace IxdeZo.Data
{
    /// <summary>
    /// Helpers for the shape in which data is stored on the server.
    /// </summary>
    public class DBHelper : MonoSingleton<DBHelper>
    {
        /// <summary>
        /// The numbers joined with commas, e.g. "1,2,3".
        /// </summary>
        public static string GetStringFromIntList(List<int> list)
        {
            return string.Join(",", list);
        }

        /// <summary>
        /// A saved value as text. The local saves are kept as plain JSON text (LocalSaveDataManager),
        /// so the text is already readable.
        /// </summary>
        public string DecryptString(string raw)
        {
            return raw;
        }
    }
}
