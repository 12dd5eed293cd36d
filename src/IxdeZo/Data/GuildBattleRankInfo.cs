using LitJson;

namespace IxdeZo.Data
{
    /// <summary>
    /// A guild's place in the guild battle ranking, from the server's entry: "GuildID", "Rank",
    /// "GuildName", "GuildIconID", "District" and "Score".
    /// </summary>
    public class GuildBattleRankInfo
    {
        public int GuildID;
        public int Rank;
        public string GuildName;
        public int GuildIconID;
        public int District;
        public int Score;

        public GuildBattleRankInfo(JsonData data)
        {
            GuildID = int.Parse(data["GuildID"].ToString());
            Rank = int.Parse(data["Rank"].ToString());
            GuildName = data["GuildName"].ToString();
            GuildIconID = int.Parse(data["GuildIconID"].ToString());
            District = int.Parse(data["District"].ToString());
            Score = int.Parse(data["Score"].ToString());
        }
    }
}
