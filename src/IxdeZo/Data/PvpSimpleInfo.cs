using System;
using LitJson;

namespace IxdeZo.Data
{
    /// <summary>
    /// Another player's hero as lists show it (opponents, ranks, profiles): who it is, its power,
    /// level and ranks.
    /// </summary>
    public class PvpSimpleInfo
    {
        public string HeroUUID;
        public int FightPower;
        public string UserHeroName;
        public HeroType HeroType;
        public int CurLevel;
        public int CurrentPvpRank;
        public int CardType;
        public int Privilege;
        public int upgradeLevel;
        public int CurMaxStage;
        public int BonusScore;
        public int RebornLevel;
        public int FrameID;
        public string GuildName = string.Empty;
        public System.Collections.Generic.Dictionary<int, GeniusInfo> GeniusSlotInfo = new System.Collections.Generic.Dictionary<int, GeniusInfo>();

        /// <summary>
        /// The upgrade and rebirth levels together, which name the class's nickname.
        /// </summary>
        public int TotalLevel
        {
            get { return upgradeLevel + RebornLevel; }
        }
        public int PowerRank;
        public int BonusRank;

        public PvpSimpleInfo()
        {
        }

        public PvpSimpleInfo(string heroUUID, int fightPower, string userHeroName, HeroType heroType, int curLevel, int pvpRank, int cardType, int privilege, int upgradeLevel, int curMaxStage, int bonusScore)
        {
            HeroUUID = heroUUID;
            FightPower = fightPower;
            UserHeroName = userHeroName;
            HeroType = heroType;
            CurLevel = curLevel;
            CurrentPvpRank = pvpRank;
            CardType = cardType;
            Privilege = privilege;
            this.upgradeLevel = upgradeLevel;
            CurMaxStage = curMaxStage;
            BonusScore = bonusScore;
        }

        /// <summary>
        /// Reads the server's hero entry: "HeroUUID", "Name", "HeroType", "CurLevel" and "Power",
        /// and, where present, "PvpRank", "CardType", "Privilege", "UpgradeLevel", "CurMaxStage"
        /// and "BonusScore".
        /// </summary>
        public PvpSimpleInfo(JsonData data)
        {
            HeroUUID = data["HeroUUID"].ToString();
            UserHeroName = data["Name"].ToString();
            HeroType = (HeroType)Enum.Parse(typeof(HeroType), data["HeroType"].ToString());
            CurLevel = int.Parse(data["CurLevel"].ToString());
            FightPower = int.Parse(data["Power"].ToString());
            CurrentPvpRank = ReadOptional(data, "PvpRank");
            CardType = ReadOptional(data, "CardType");
            Privilege = ReadOptional(data, "Privilege");
            upgradeLevel = ReadOptional(data, "UpgradeLevel");
            CurMaxStage = ReadOptional(data, "CurMaxStage");
            BonusScore = ReadOptional(data, "BonusScore");
        }

        /// <summary>
        /// The profile's genius slots ("GeniusSlot": slot number to genius id), where present.
        /// </summary>
        public void RefreshGeniusSlot(JsonData data)
        {
            GeniusSlotInfo.Clear();
            if (data.ContainsKey("GeniusSlot"))
            {
                foreach (string slot in data["GeniusSlot"].Keys)
                {
                    GeniusSlotInfo[int.Parse(slot)] = Singleton<GeniusManager>.Instance.GetGeniusInfoById(int.Parse(data["GeniusSlot"][slot].ToString()));
                }
            }
        }

        /// <summary>
        /// The profile's fashion, which this client's popup does not show.
        /// </summary>
        public void RefreshFashionData(JsonData data)
        {
        }

        /// <summary>
        /// The profile's pets, which this client's popup does not show.
        /// </summary>
        public void RefreshPetData(JsonData data)
        {
        }

        /// <summary>
        /// The profile's guild name ("GuildName"), where present.
        /// </summary>
        public void RefreshGuildData(JsonData data)
        {
            GuildName = data.ContainsKey("GuildName") ? data["GuildName"].ToString() : string.Empty;
        }

        private static int ReadOptional(JsonData data, string key)
        {
            return data.ContainsKey(key) ? int.Parse(data[key].ToString()) : 0;
        }
    }
}
