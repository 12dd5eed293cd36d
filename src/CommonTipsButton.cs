/*
 * Keeps a reward set from outside and, on an NGUI click, shows its tips through RewardHelper.
 */
using UnityEngine;
using IxdeZo.UI;
using IxdeZo.Data;
using XLua;

public class CommonTipsButton : MonoBehaviour {

	CommonRewardData thisCommonReward;

	public void SetThisCommonReward(CommonRewardData reward) {
		thisCommonReward = reward;
	}

	void OnClick() {
		RewardHelper.ShowCommonRewardTips(thisCommonReward);
	}
}
