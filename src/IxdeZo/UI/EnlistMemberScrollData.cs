/*
 * Wraps a guild member as a loop-scroll row, with a selection flag that starts false.
 */
using UnityEngine;
using FensaVel.UI;
using IxdeZo.Data;

namespace IxdeZo.UI
{
    public class EnlistMemberScrollData : LoopItemData
    {
		public GuildMemberInfo memberInfo;
		public bool isSelect;
		public EnlistMemberScrollData(GuildMemberInfo data)
		{
			memberInfo = data;
		}
    }
}
