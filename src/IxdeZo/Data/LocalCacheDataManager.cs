using UnityEngine;

namespace IxdeZo.Data
{
    /// <summary>
    /// Writes the local saves held in memory (PlayerPrefs) to the disk.
    /// </summary>
    public class LocalCacheDataManager : MonoSingleton<LocalCacheDataManager>
    {
        public void SaveImmediately()
        {
            PlayerPrefs.Save();
        }
    }
}
