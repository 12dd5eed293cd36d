/*
 * Wraps chat data as LoopItemData items for looping scroll lists: one chat line per item, or a row
 * of up to two chat rooms whose rightRoomData is null when the row holds only one room.
 */
using UnityEngine;
using FensaVel.UI;
using IxdeZo.Data;

namespace IxdeZo.UI
{
	public class ChatLineScrollData : LoopItemData
	{
		public ChatLineData thisLine;
		
		public ChatLineScrollData(ChatLineData chatLine)
		{
			thisLine = chatLine;
		}
	}

	public class RoomColumnScrollData : LoopItemData
	{
		public ChatRoomData leftRoomData;
		public ChatRoomData rightRoomData;
		
		public RoomColumnScrollData(ChatRoomData lrd)
		{
			leftRoomData = lrd;
			rightRoomData = null;
		}
		
		public RoomColumnScrollData(ChatRoomData lrd , ChatRoomData rrd)
		{
			leftRoomData = lrd;
			rightRoomData = rrd;
		}
	}

}
