using System;
using System.Collections.Generic;
using LitJson;

namespace IxdeZo.Data
{
    /// <summary>
    /// The template hero of each class: a fresh hero of that class, which a hero seen only through
    /// the server's data (a PvP opponent) starts from.
    /// </summary>
    public class HeroManager : Singleton<HeroManager>
    {
        public Dictionary<HeroType, HeroInfo> HeroTypeDic = new Dictionary<HeroType, HeroInfo>();

        [SingletonData("Init")]
        public override void InitLocalData()
        {
            foreach (HeroType type in Enum.GetValues(typeof(HeroType)))
            {
                JsonData entry = new JsonData();
                entry["HeroUUID"] = string.Empty;
                entry["Name"] = string.Empty;
                entry["HeroType"] = type.ToString();
                HeroTypeDic.Add(type, new HeroInfo(entry));
            }
        }
    }
}
