using System.Collections.Generic;
using UnityEngine;

namespace IxdeZo.Data
{
    /// <summary>
    /// Weighted random picks over RandomObject rows: a row with twice the weight is picked twice as
    /// often.
    /// </summary>
    public static class RandomHelper
    {
        /// <summary>
        /// Count picks, each made on its own over the whole list.
        /// </summary>
        public static List<T> GetRandomList<T>(List<T> list, int count) where T : RandomObject
        {
            int totalWeight = 0;
            foreach (T item in list)
            {
                totalWeight += item.Weight;
            }
            List<T> result = new List<T>();
            for (int i = 0; i < count; i++)
            {
                int point = Random.Range(0, totalWeight);
                foreach (T item in list)
                {
                    if (point < item.Weight)
                    {
                        result.Add(item);
                        break;
                    }
                    point -= item.Weight;
                }
            }
            return result;
        }
    }
}
