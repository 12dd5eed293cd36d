using System;
using LitJson;

namespace IxdeZo.Data
{
    /// <summary>
    /// A member of the player's guild, from the server's member list.
    /// </summary>
    public class GuildMemberInfo
    {
        public int FightPower;
        public string HeroUUID;
        public string UserHeroName;
        public HeroType HeroType;
        public int CurLevel;
        public int TotalLevel;
        public int UpgradeLevel;
        public int Privilege;
        public GuildAuthor MemberAuthor;
        public DateTime OffLineTime;
        public double GuildBossDamage;
        public int RebornLevel;
        public int CardType;
        public int FrameID;

        /// <summary>
        /// The member's place in the guild boss damage ranking (from 1), set by the damage popup.
        /// </summary>
        public int damageRank;

        /// <summary>
        /// Reads the member's entry; its fight power is under "Power", as in the other hero entries,
        /// and its last time online in Unix milliseconds.
        /// </summary>
        public GuildMemberInfo(JsonData data)
        {
            FightPower = int.Parse(data["Power"].ToString());
            HeroUUID = data["HeroUUID"].ToString();
            UserHeroName = data["Name"].ToString();
            HeroType = (HeroType)Enum.Parse(typeof(HeroType), data["HeroType"].ToString());
            CurLevel = int.Parse(data["CurLevel"].ToString());
            TotalLevel = int.Parse(data["TotalLevel"].ToString());
            UpgradeLevel = int.Parse(data["UpgradeLevel"].ToString());
            Privilege = int.Parse(data["Privilege"].ToString());
            MemberAuthor = (GuildAuthor)Enum.Parse(typeof(GuildAuthor), data["Author"].ToString());
            OffLineTime = DateTimeOffset.FromUnixTimeMilliseconds(long.Parse(data["OffLineTime"].ToString())).UtcDateTime;
            GuildBossDamage = double.Parse(data["GuildBossDamage"].ToString());
        }
    }
}
