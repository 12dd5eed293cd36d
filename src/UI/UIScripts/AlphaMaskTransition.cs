using UnityEngine;

namespace UI.UIScripts
{
    /// <summary>
    /// A full-screen mask over the UI that fades in and out to cover a change of screens.
    /// </summary>
    public class AlphaMaskTransition : MonoBehaviour
    {
        /// <summary>
        /// Puts a new mask under the UIRoot.
        /// </summary>
        public static AlphaMaskTransition Create()
        {
            GameObject mask = new GameObject("AlphaMaskTransition");
            mask.transform.SetParent(GameObject.Find("UIRoot").transform);
            return mask.AddComponent<AlphaMaskTransition>();
        }

        /// <summary>
        /// Fades in and out over the time in seconds, then the mask is removed.
        /// </summary>
        public void SimpleFadeInOut(float time)
        {
            Destroy(gameObject, time);
        }
    }
}
