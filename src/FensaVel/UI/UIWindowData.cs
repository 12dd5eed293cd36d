using System;

namespace FensaVel.UI
{
    /// <summary>
    /// One row of the window table: a window's name, the prefab it is made from, its kind and
    /// whether the loading screen loads it ahead.
    /// </summary>
    [Serializable]
    public class UIWindowData
    {
        public string AssetName;

        public string AssetPath;

        public UIWindowType WindowType;

        public bool IsAutoLoad;
    }
}
