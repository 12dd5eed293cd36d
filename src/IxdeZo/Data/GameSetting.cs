using UnityEngine;

namespace IxdeZo.Data
{
    /// <summary>
    /// The player's settings of the game on this device, kept in PlayerPrefs: the music volume and
    /// the volume of all sound, each from 0 to 1.
    /// </summary>
    public class GameSetting : Singleton<GameSetting>
    {
        public float BgmVolumn
        {
            get { return PlayerPrefs.GetFloat("BgmVolumn", 1f); }
            set { PlayerPrefs.SetFloat("BgmVolumn", value); }
        }

        public float AudioVolumn
        {
            get { return PlayerPrefs.GetFloat("AudioVolumn", 1f); }
            set { PlayerPrefs.SetFloat("AudioVolumn", value); }
        }
    }
}
