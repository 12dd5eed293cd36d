using System.Collections;
using UnityEngine;

namespace FensaVel.UI
{
    /// <summary>
    /// Helpers of the UI code: finding objects below a window, building the hashtables that
    /// windows and events take, texts, clearing a parent.
    /// </summary>
    public static class MMUIHelper
    {
        /// <summary>
        /// The first object of that name below the parent, searched breadth first; null if none.
        /// </summary>
        public static Transform FindDeepChild(this GameObject parent, string name)
        {
            var queue = new Queue();
            queue.Enqueue(parent.transform);
            while (queue.Count > 0)
            {
                var current = (Transform)queue.Dequeue();
                foreach (Transform child in current)
                {
                    if (child.name == name)
                    {
                        return child;
                    }
                    queue.Enqueue(child);
                }
            }
            return null;
        }

        public static T FindDeepChild<T>(this GameObject parent, string name) where T : Component
        {
            var child = FindDeepChild(parent, name);
            return child == null ? null : child.GetComponent<T>();
        }

        /// <summary>
        /// The first object of that name below the other parent (the object it is called on only
        /// names where the call is made).
        /// </summary>
        public static T FindDeepChild<T>(this GameObject self, GameObject parent, string name) where T : Component
        {
            return FindDeepChild<T>(parent, name);
        }

        /// <summary>
        /// Puts the object and everything below it on the layer.
        /// </summary>
        public static void SetLayer(GameObject go, int layer)
        {
            go.layer = layer;
            foreach (Transform child in go.transform)
            {
                SetLayer(child.gameObject, layer);
            }
        }

        /// <summary>
        /// A hashtable from key, value, key, value ...
        /// </summary>
        public static Hashtable Hash(params object[] args)
        {
            var hash = new Hashtable();
            for (var i = 0; i + 1 < args.Length; i += 2)
            {
                hash[args[i]] = args[i + 1];
            }
            return hash;
        }

        /// <summary>
        /// The parts one after another as text: ("x", 50) gives "x50".
        /// </summary>
        public static string BuildString(params object[] parts)
        {
            return string.Concat(parts);
        }

        /// <summary>
        /// A big number in short: whole below a thousand, else in thousands (K), millions (M),
        /// billions (B) or trillions (T) with up to two decimals: 1234567 gives "1.23M".
        /// </summary>
        public static string GetSNDisplay(float value)
        {
            string[] units = { "", "K", "M", "B", "T" };
            int unit = 0;
            while (System.Math.Abs(value) >= 1000f && unit < units.Length - 1)
            {
                value /= 1000f;
                unit++;
            }
            return unit == 0 ? Mathf.Round(value).ToString() : System.Math.Floor(value * 100f) / 100 + units[unit];
        }

        /// <summary>
        /// The colour as NGUI's colour markup reads it: "RRGGBB" in hex.
        /// </summary>
        public static string RGB2Hex(Color color)
        {
            return string.Format("{0:X2}{1:X2}{2:X2}", (int)(color.r * 255f + 0.5f), (int)(color.g * 255f + 0.5f), (int)(color.b * 255f + 0.5f));
        }

        /// <summary>
        /// Destroys every child of the parent (at the end of the frame, as Destroy does).
        /// </summary>
        public static void DestroyAllChildren(Transform parent)
        {
            foreach (Transform child in parent)
            {
                Object.Destroy(child.gameObject);
            }
        }

        /// <summary>Seconds as minutes and seconds, "mm:ss".</summary>
        public static string GetRecoverString(int seconds)
        {
            return string.Format("{0:D2}:{1:D2}", seconds / 60, seconds % 60);
        }
    }
}
