using System;

namespace FensaVel.UI
{
    /// <summary>
    /// Tells the loading screen how far the start has come: a progress from 0 to 1 and what is
    /// being loaded.
    /// </summary>
    public class LoadProgressEvent : Singleton<LoadProgressEvent>
    {
        public event Action<float, string> OnLoadProgress;

        public void ReportProgress(float progress, string loadName)
        {
            if (OnLoadProgress != null)
            {
                OnLoadProgress(progress, loadName);
            }
        }
    }
}
