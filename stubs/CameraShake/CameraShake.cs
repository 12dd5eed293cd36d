// Stand-in for Thinksquirrel's Camera Shake asset: the scene's shaker of the main camera. Nothing is
// drawn, so a shake does nothing visible; the one shaker is made when it is first asked for.
using UnityEngine;

namespace ThinksquirrelSoftware.Utilities
{
    public class CameraShake : MonoBehaviour
    {
        private static CameraShake s_Instance;

        public static CameraShake instance
        {
            get { return s_Instance ?? (s_Instance = new GameObject("CameraShake").AddComponent<CameraShake>()); }
        }

        public void DoShake()
        {
        }

        public void DoSmallShake()
        {
        }
    }
}
