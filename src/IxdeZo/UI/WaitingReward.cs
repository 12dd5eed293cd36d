/*
 * Pairs a list of rewards with a flag that records whether they were received.
 */
using UnityEngine;
using System.Collections.Generic;
using IxdeZo.Data;

namespace IxdeZo.UI
{
	public class WaitingReward {
		public List<CommonRewardData> rList = new List<CommonRewardData>();
		public bool isReceived;
	}
}
