using System.Collections.Generic;
using UnityEngine;

namespace FensaVel.UI
{
    /// <summary>
    /// Loads the UI's prefabs by their path below NewResource/Prefab (written with '\' or '/') and
    /// keeps each one after its first load.
    /// </summary>
    public static class ResourcesGetHelper
    {
        private const string Root = "NewResource/Prefab/";

        private static Dictionary<string, GameObject> _loaded = new Dictionary<string, GameObject>();

        public static void Init()
        {
            _loaded = new Dictionary<string, GameObject>();
        }

        public static GameObject GetResource(string path)
        {
            GameObject prefab;
            if (!_loaded.TryGetValue(path, out prefab))
            {
                prefab = Resources.Load(Root + path.Replace('\\', '/')) as GameObject;
                _loaded[path] = prefab;
            }
            return prefab;
        }
    }
}
