/*
 * Wraps one total-damage reward entry as a LoopItemData so a loop scroll view can carry it to a
 * row.
 */
using UnityEngine;
using IxdeZo.Data;

namespace IxdeZo.UI
{
	public class GuildBossDamageRewardScrollData : FensaVel.UI.LoopItemData{
		
		public GuildBossTotalDamageRewardDataObscured rdata;
		
		public GuildBossDamageRewardScrollData(GuildBossTotalDamageRewardDataObscured data)
		{
			rdata = data;
		}
		
	}
}
