using UnityEngine;

namespace IxdeZo.UI
{
    /// <summary>
    /// The cover shown while an HTTP request of a window waits for its answer.
    /// </summary>
    public static class CommonWaiting
    {
        private static GameObject _instance;

        public static GameObject Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new GameObject("CommonWaiting");
                    _instance.AddComponent<UISprite>().spriteName = "waiting";
                }
                return _instance;
            }
        }
    }
}
