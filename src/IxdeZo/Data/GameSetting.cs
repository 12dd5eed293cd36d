using System.Collections.Generic;
using UnityEngine;

namespace IxdeZo.Data
{
    /// <summary>
    /// The player's settings of the game on this device, kept in PlayerPrefs: the music volume and
    /// the volume of all sound, each from 0 to 1, and which equipment colours are sold as they drop.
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

        /// <summary>
        /// For each equipment colour, whether pieces of it are sold as they drop.
        /// </summary>
        public Dictionary<EquipColor, bool> EquipAutoSellData
        {
            get
            {
                Dictionary<EquipColor, bool> data = new Dictionary<EquipColor, bool>();
                foreach (EquipColor color in System.Enum.GetValues(typeof(EquipColor)))
                {
                    data.Add(color, PlayerPrefs.GetInt("EquipAutoSell_" + color, 0) == 1);
                }
                return data;
            }
        }

        public void SetDropSetting(EquipColor color, bool autoSell)
        {
            PlayerPrefs.SetInt("EquipAutoSell_" + color, autoSell ? 1 : 0);
        }
    }
}
