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

        /// <summary>
        /// Reads the player's entry of the ranking; the damage is under "WorldBossDamage".
        /// </summary>
        public WorldAttenderInfo(JsonData data)
        {
            WorldBossDamage = double.Parse(data["WorldBossDamage"].ToString());
        }
    }
}
