/*
 * Drives a diamond-cost prize wheel page, reading all turn counts, costs and reward lists from
 * TurnPlateManager.Instance.PriviDiamondTurnPlate. Awake finds the child widgets, and a click on
 * btn_go checks server status before calling GetReward. GetReward asks the plate for a reward,
 * places a hidden marker on that reward's slot, shows the input-blocking overlay and hands the
 * reward to the scene turntable. The _delayRefresh flag stops RefreshUI from redrawing the slots
 * mid-spin; it is cleared only after the reward popup closes, and then RefreshUI runs again.
 */
using System;
using System.Collections.Generic;
using IxdeZo;
using IxdeZo.Data;
using IxdeZo.UI;
using FensaVel;
using FensaVel.UI;
using UnityEngine;
using XLua;

[LuaCallCSharp(GenFlag = GenFlag.No)]
public class DiamondPlatePageUI : BaseSecondPage
{
	private GameObject btn_go;
	private GameObject plate;

	private UILabel label_times;
	private UILabel label_boss;
	private UILabel label_price;
	private GameObject block;

	[SerializeField]
	private GameObject[] rewards;
	[SerializeField]
	private GameObject diamondActivity;
	[SerializeField]
	private GameObject common;
	[SerializeField]
	private GameObject item;
	[SerializeField]
	private GameObject genius;
	[SerializeField]
	private GameObject tips;
	private GameObject tipsObject = null;
	
	private bool _delayRefresh;
	private bool isDrawing;

	/// <summary>
	/// LoadContent must run before the click handler is attached, because btn_go is null until it
	/// is found.
	/// </summary>
	private void Awake()
	{
		LoadContent();
		UIEventListener.Get(btn_go).onClick = go =>
		{
			ServerManager.Instance.CheckServerStatus(new Action(GetReward));
		};
		ActivityTips = LocalizationHelper.FormatString("LOCAL_TEXT_CS_464");
	}

	/// <summary>
	/// Resets the draw state each time the page is shown, so a spin cut short by disabling the page
	/// does not leave the button ignored or the overlay up.
	/// </summary>
	private void OnEnable()
	{
		_delayRefresh = false;
		isDrawing = false;
		block.SetActive(false);
	}

	public void LoadContent()
	{
		btn_go = MMUIHelper.FindDeepChild(gameObject, "btn_go").gameObject;
		label_price = MMUIHelper.FindDeepChild<UILabel>(btn_go, "label_price");
		plate = MMUIHelper.FindDeepChild(gameObject, "plate").gameObject;
		label_times = MMUIHelper.FindDeepChild<UILabel>(gameObject, "label_times");
		label_boss = MMUIHelper.FindDeepChild<UILabel>(gameObject, "label_boss");
		label_timecount = MMUIHelper.FindDeepChild<UILabel>(gameObject, "label_timecount");
		block = MMUIHelper.FindDeepChild(gameObject, "block").gameObject;
	}

	/// <summary>
	/// Returns at once while a draw is pending. Otherwise it removes any leftover marker and
	/// rebuilds the slots, the turn counter and the privilege line.
	/// </summary>
	public override void RefreshUI()
	{
	 if (_delayRefresh)
			return;
		var turntablePlate = TurnPlateManager.Instance.PriviDiamondTurnPlate;
	 if (tipsObject != null)
			Destroy(tipsObject);
		RefreshReward();
		label_times.text = LocalizationHelper.FormatString("LOCAL_TEXT_CS_14", "[FFF088FF]" + turntablePlate.TurnedTimes + "[-]", turntablePlate.GetMaxTurnTimes());
		// There are three cases: turns remain; none remain and the next privilege as an int is
		// above 7; or none remain and the next level is shown, e.g. privilege 5 gives "VIP5"
		// inside the colour tags.
		if (turntablePlate.LeftTurnTimes > 0)
		{
			label_boss.text = LocalizationHelper.FormatString("LOCAL_TEXT_CS_15");
		}
		else if (turntablePlate.LeftTurnTimes <= 0 && (int)turntablePlate.NextAvailablePrivilege > 7)
		{
			label_boss.text = LocalizationHelper.FormatString("LOCAL_TEXT_CS_16");
		}
		else
		{
			label_boss.text = LocalizationHelper.FormatString("LOCAL_TEXT_CS_17" ,"[FFF088FF]VIP" + turntablePlate.NextAvailablePrivilege + "[-]");
		}
	}

	/// <summary>
	/// Empties every slot first, so rewards that were dropped from the list do not linger.
	/// </summary>
	public void RefreshReward()
	{
		var turntablePlate = TurnPlateManager.Instance.PriviDiamondTurnPlate; 
		var rewardInfoList = turntablePlate.CurrentRewardInfoList;
		foreach (var reward in rewards)
		{
			MMUIHelper.DestroyAllChildren(reward.transform);
		}
		// Entry i goes into slot i, so the list must not be longer than the rewards array. A type
		// that GenerateReward cannot build leaves its slot empty.
		for (int i = 0; i < rewardInfoList.Count; i++)
		{
			var reward = rewardInfoList[i].Reward;
			var obj = GenerateReward(reward);
			if (obj == null)
			{
				continue;
			}
			obj.transform.parent = rewards[i].transform;
			obj.transform.localScale = Vector3.one;
			obj.transform.localPosition = Vector3.zero;
			obj.transform.localEulerAngles = Vector3.zero;
			// reward is declared inside the loop, so each slot's tip shows its own reward rather
			// than the last one.
			UIEventListener.Get(rewards[i]).onClick = btn => RewardHelper.ShowCommonRewardTips(reward);
		}
		label_price.text = turntablePlate.CurrentCost + string.Empty;
	}

	/// <summary>
	/// The checks run in order: no turns left gives a message, a draw in progress is ignored
	/// silently, and then diamonds are compared with the current cost.
	/// </summary>
	public void GetReward()
	{
		var turntablePlate = TurnPlateManager.Instance.PriviDiamondTurnPlate;
		if (turntablePlate.LeftTurnTimes <= 0 )
		{
			MessageHelper.ShowShortMessage(LocalizationHelper.FormatString("LOCAL_TEXT_CS_465"));
			return;
		}
		if (isDrawing)
			return;
		if (User.Me.CurHero.Diamond >= turntablePlate.CurrentCost)
		{
			isDrawing = true;
			if (tipsObject != null)
				Destroy(tipsObject);
			// Reward Ids are treated as 1-based slot numbers: Id 3 puts the marker under
			// rewards[2]. The marker stays inactive here.
			var reward = turntablePlate.GetPlateReward();
			_delayRefresh = true;
			var tips1 = Instantiate(tips);
			tips1.transform.parent = rewards[reward.Id - 1].transform;
			tips1.transform.localScale = new Vector3(2f, 2f, 2f);
			tips1.transform.localEulerAngles = Vector3.zero;
			tips1.transform.localPosition = new Vector3(5f, -35f, 0f);
			tips1.gameObject.SetActive(false);
			tips1.name = "tips";
			tipsObject = tips1;
			block.gameObject.SetActive(true);
			// Closes the draw: it opens the reward popup, lifts the overlay and allows new clicks.
			// Redrawing waits for the popup's own callback.
			Action tmpAction = () =>
			{
				RewardHelper.ShowCommonRewardPopup(new List<CommonRewardData> { reward.Reward }, () =>
				{
					_delayRefresh = false;
					RefreshUI();
				});
				block.SetActive(false);
				isDrawing = false;
			};
			plate.GetComponent<SceneTurntable>().ClickUIButton(reward, tmpAction);
			// Hides the overlay after 6 TimeHelper units on its own, separately from tmpAction.
			TimeHelper.StartDelayAction(() =>
			{
				block.SetActive(false);
			}, 6);
		}
		else
		{
			MessageHelper.ShowShortMessage(LocalizationHelper.FormatString("LOCAL_TEXT_CS_437"));
		}
	}

	/// <summary>
	/// Picks a prefab by reward type and fills it with the reward. Gold and Honour share one
	/// prefab, as do GeniusFrag and Genius. Any other type returns null.
	/// </summary>
	public GameObject GenerateReward(CommonRewardData reward)
	{
		switch (reward.RewardType)
		{
			case CommonRewardType.Diamond:
				var g0 = Instantiate(diamondActivity);
				var s0 = g0.GetComponent<DiamondActivityItemUI>();
				s0.SetThisRewardInfo(reward);
				return g0;
			case CommonRewardType.Gold:
			case CommonRewardType.Honour:
				var g1 = Instantiate(common);
				var s1 = g1.GetComponent<CommonRewardItemUI>();
				s1.SetThisRewardInfo(reward);
				return g1;
			case CommonRewardType.Item:
				var g2 = Instantiate(item);
				var s2 = g2.GetComponent<RewardItemUI>();
				s2.SetThisRewardInfo(reward);
				return g2;
			case CommonRewardType.GeniusFrag:
			case CommonRewardType.Genius:
				var g3 = Instantiate(genius);
				var s3 = g3.GetComponent<RewardGeniusItemUI>();
				s3.SetThisRewardInfo(reward);
				return g3;
			default:
				return null;
		}
	}
}
