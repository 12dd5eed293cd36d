using LitJson;

namespace IxdeZo.Data
{
    /// <summary>
    /// One guild of the guild power ranking, read from the ranking's reply (with the keys of the guild lists): its place, name, badge,
    /// level and total power. A GuildId of 0 stands for no guild.
    /// </summary>
    public class GuildTotalPowerInfo
    {
        public int GuildId;
        public int GuildRank;
        public string GuildName;
        public int GuildIconID;
        public int GuildLevel;
        public int GuildTotalPower;

        public GuildTotalPowerInfo(JsonData data)
        {
            GuildId = (int)data["guildID"];
            if (GuildId == 0)
            {
                return;
            }
            GuildRank = (int)data["guildRank"];
            GuildName = data["guildName"].ToString();
            GuildIconID = (int)data["guildIconID"];
            GuildLevel = (int)data["guildLevel"];
            GuildTotalPower = (int)data["guildTotalPower"];
        }
    }
}
