/*
 * Wraps one GuildBossData so a loop scroll view can pass it to a kill reward row.
 */
using UnityEngine;
using IxdeZo.Data;

namespace IxdeZo.UI{
	public class GuildBossKillRewardScrollData : FensaVel.UI.LoopItemData{

		public GuildBossData bdata;
		
		public GuildBossKillRewardScrollData(GuildBossData data)
		{
			bdata = data;
		}
	}
}
