using System.Collections;
using UnityEngine;

namespace FensaVel.UI
{
    /// <summary>
    /// Helpers of the UI code: finding objects below a window, building the hashtables that
    /// windows and events take.
    /// </summary>
    public static class MMUIHelper
    {
        /// <summary>
        /// The first object of that name below the parent, searched breadth first; null if none.
        /// </summary>
        public static Transform FindDeepChild(GameObject parent, string name)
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

        public static T FindDeepChild<T>(GameObject parent, string name) where T : Component
        {
            var child = FindDeepChild(parent, name);
            return child == null ? null : child.GetComponent<T>();
        }

        /// <summary>
        /// The texts of the parts, one after another.
        /// </summary>
        public static string BuildString(params object[] parts)
        {
            return string.Concat(parts);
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
    }
}
