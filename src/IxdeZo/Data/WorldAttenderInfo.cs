using LitJson;

namespace IxdeZo.Data
{
    /// <summary>
    /// A player in the world boss damage ranking: the damage dealt and the place in the ranking.
    /// </summary>
    public class WorldAttenderInfo
    {
        public double WorldBossDamage;
        public int damageRank;
        public string UserHeroName;
        public HeroType HeroType;
        public int CurLevel;
        public int FightPower;
        public int CardType;
        public int Privilege;
        public int RebornLevel;
        public int FrameID;
        public string guildName;

        /// <summary>
        /// Reads the player's entry of the ranking: "WorldBossDamage", "Name", "HeroType", "CurLevel",
        /// "Power" and "GuildName".
        /// </summary>
        public WorldAttenderInfo(JsonData data)
        {
            WorldBossDamage = double.Parse(data["WorldBossDamage"].ToString());
            UserHeroName = data["Name"].ToString();
            HeroType = (HeroType)System.Enum.Parse(typeof(HeroType), data["HeroType"].ToString());
            CurLevel = int.Parse(data["CurLevel"].ToString());
            FightPower = int.Parse(data["Power"].ToString());
            guildName = data["GuildName"].ToString();
        }
    }
}
