// Stand-in for UnityEngine.Input and KeyCode: there is no keyboard here, so no key is ever down.
namespace UnityEngine
{
    public enum KeyCode { A = 97, D = 100, R = 114, U = 117 }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key) { return false; }
        public static bool GetKeyUp(KeyCode key) { return false; }
        public static Vector3 mousePosition { get { return new Vector3(0, 0, 0); } }
    }
}
