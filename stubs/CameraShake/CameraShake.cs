// Stand-in for the Camera Shake asset's CameraShake (ThinksquirrelSoftware.Utilities): it shakes the
// camera, and with nothing drawn here a shake does nothing.
namespace ThinksquirrelSoftware.Utilities
{
    public class CameraShake : UnityEngine.MonoBehaviour
    {
        private static CameraShake _instance;

        public static CameraShake instance
        {
            get { return _instance ?? (_instance = new UnityEngine.GameObject("CameraShake").AddComponent<CameraShake>()); }
        }

        public void DoShake()
        {
        }

        public void DoSmallShake()
        {
        }
    }
}
