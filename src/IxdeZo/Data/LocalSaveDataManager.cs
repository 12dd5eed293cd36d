using System.Collections.Generic;
using UnityEngine;

namespace IxdeZo.Data
{
    /// <summary>
    /// The current hero's local saves, kept in PlayerPrefs as JSON text under the hero's UUID
    /// followed by the save's key (hero "U1", key "_Upgrade": "U1_Upgrade").
    /// </summary>
    public class LocalSaveDataManager : Singleton<LocalSaveDataManager>
    {
        private const string DataKeyListKey = "DataKeyList";

        private List<string> _dataKeyList;

        /// <summary>
        /// Every key saved so far, for all heroes, kept in PlayerPrefs as well.
        /// </summary>
        public List<string> DataKeyList
        {
            get
            {
                if (_dataKeyList == null)
                {
                    _dataKeyList = PlayerPrefs.HasKey(DataKeyListKey)
                        ? JsonHelper.JsonToClasses<string>(PlayerPrefs.GetString(DataKeyListKey))
                        : new List<string>();
                }
                return _dataKeyList;
            }
        }

        public void SaveHeroData(string key, object data)
        {
            string heroKey = GetHeroKey(key);
            PlayerPrefs.SetString(heroKey, JsonHelper.Serialize(data));
            if (!DataKeyList.Contains(heroKey))
            {
                DataKeyList.Add(heroKey);
                PlayerPrefs.SetString(DataKeyListKey, JsonHelper.Serialize(DataKeyList));
            }
        }

        /// <summary>
        /// The saved object, or null when the hero has nothing under that key.
        /// </summary>
        public T LoadHeroData<T>(string key)
        {
            if (!ContainsKey(key))
            {
                return default(T);
            }
            return JsonHelper.Deserialize<T>(PlayerPrefs.GetString(GetHeroKey(key)));
        }

        /// <summary>
        /// The saved list, or null when the hero has nothing under that key.
        /// </summary>
        public List<T> LoadHeroDataList<T>(string key)
        {
            if (!ContainsKey(key))
            {
                return null;
            }
            return JsonHelper.JsonToClasses<T>(PlayerPrefs.GetString(GetHeroKey(key)));
        }

        public bool ContainsKey(string key)
        {
            return PlayerPrefs.HasKey(GetHeroKey(key));
        }

        private string GetHeroKey(string key)
        {
            return User.Me.CurHero.HeroUUID + key;
        }
    }
}
