using System.Collections.Generic;
using UnityEngine;

namespace IxdeZo.Misc
{
    /// <summary>
    /// A pool of objects by name. Apply takes a recycled one, or makes one from the prefab at
    /// Folder + name in Resources (a blank object of that name where no prefab ships); Recycle
    /// hides one and keeps it for the next Apply of that name.
    /// </summary>
    public abstract class GameObjectLib<T> where T : GameObjectLib<T>, new()
    {
        private static T _instance;
        private readonly Dictionary<string, Stack<GameObject>> _free = new Dictionary<string, Stack<GameObject>>();

        public static T Instance
        {
            get { return _instance ?? (_instance = new T()); }
        }

        protected abstract string Folder { get; }

        public bool ContainsObj(string objName)
        {
            return Resources.Load(Folder + objName) != null;
        }

        public GameObject Apply(string objName)
        {
            Stack<GameObject> free;
            if (_free.TryGetValue(objName, out free))
            {
                while (free.Count > 0)
                {
                    GameObject kept = free.Pop();
                    if (kept != null)
                    {
                        kept.SetActive(true);
                        return kept;
                    }
                }
            }
            GameObject prefab = Resources.Load(Folder + objName) as GameObject;
            GameObject made = prefab != null ? Object.Instantiate(prefab) : new GameObject();
            made.name = objName;
            return made;
        }

        public void Recycle(string objName, GameObject obj)
        {
            obj.SetActive(false);
            obj.transform.parent = null;
            if (!_free.ContainsKey(objName))
            {
                _free.Add(objName, new Stack<GameObject>());
            }
            _free[objName].Push(obj);
        }
    }
}
