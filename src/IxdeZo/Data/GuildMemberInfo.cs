using LitJson;

namespace IxdeZo.Data
{
    /// <summary>
    /// A member of the player's guild, from the server's member list.
    /// </summary>
    public class GuildMemberInfo
    {
        public int FightPower;

        /// <summary>
        /// Reads the member's entry; its fight power is under "Power", as in the other hero entries.
        /// </summary>
        public GuildMemberInfo(JsonData data)
        {
            FightPower = int.Parse(data["Power"].ToString());
        }
    }
}
