/*
 * Wraps one GuildBossSimpleData as a LoopItemData so a loop scroll view row can carry it.
 */
using FensaVel.UI;
using IxdeZo.Data;

namespace IxdeZo.UI
{
    public class GuildBossScrollData:LoopItemData
    {
        public GuildBossSimpleData bossData;

        public GuildBossScrollData(GuildBossSimpleData sourceData)
        {
            bossData = sourceData;
        }

    }
}
