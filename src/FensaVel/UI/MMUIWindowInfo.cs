using UnityEngine;

namespace FensaVel.UI
{
    /// <summary>
    /// A window of the window table at run time: its prefab once loaded, its window once made, and
    /// whether it is open.
    /// </summary>
    public class MMUIWindowInfo
    {
        public string AssetName;

        public string AssetPath;

        public UIWindowType WindowType;

        public bool IsAutoLoad;

        public GameObject AssetPrefab;

        public MMUIBaseWindow Window;

        public bool IsOpen;
        /// <summary>Whether a tap outside (or the back key) may close the window now.</summary>
        public bool EnableSpaceClose = true;

        public MMUIWindowInfo(UIWindowData data)
        {
            AssetName = data.AssetName;
            AssetPath = data.AssetPath;
            WindowType = data.WindowType;
            IsAutoLoad = data.IsAutoLoad;
        }

        public void LoadAssetPrefab()
        {
            if (AssetPrefab == null)
            {
                AssetPrefab = Resources.Load(AssetPath) as GameObject;
            }
        }
    }
}
