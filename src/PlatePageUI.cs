/*
 * Runs the boss-kill turntable page. Slots in the rewards array show the plate's rewards, labels
 * show remaining spins and bosses killed, and btn_go spins the plate. A spin asks TurnPlateManager
 * for its reward first, then lets SceneTurntable animate to it and show the reward popup once it
 * calls back. The isDrawing flag and the block object guard against overlapping spins, and both
 * are reset on enable. A "GetPlateReward" message redraws the page while it is active.
 */
using DG.Tweening;
using IxdeZo;
using IxdeZo.Data;
using IxdeZo.UI;
using FensaVel.UI;
using System;
using System.Collections;
using UnityEngine;
using XLua;

[LuaCallCSharp]
public class PlatePageUI : BaseSecondPage
{
	private GameObject btn_go;

	private GameObject plate;

	private UILabel label_times;

	private UILabel label_boss;

	private GameObject block;

	[SerializeField]
	private GameObject[] rewards;

	[SerializeField]
	private GameObject common;

	[SerializeField]
	private GameObject item;

	[SerializeField]
	private GameObject genius;

	[SerializeField]
	private GameObject tips;

	private GameObject tipsObject;

	private bool isDrawing;

	public PlatePageUI()
	{
	}

	public void Register(string type)
	{
		Singleton<MessageManager>.Instance.AddListener(new MessageDelegate(EventHandler), type);
	}

	public void EventHandler(string key, Hashtable hash)
	{
		if (key == "GetPlateReward" && gameObject.activeSelf)
		{
			RefreshUI();
		}
	}

	private void Awake()
	{
		LoadContent();
		Register("Data");
		UIEventListener.Get(btn_go).onClick = new UIEventListener.VoidDelegate(GetReward);
		ActivityTips = LocalizationHelper.FormatString("LOCAL_TEXT_CS_475");
	}

	private void OnDestroy()
	{
		// A new delegate over the same instance and method compares equal, so this removes the
		// listener added in Register.
		Singleton<MessageManager>.Instance.RemoveListener(new MessageDelegate(EventHandler), "Data");
	}

	private void OnEnable()
	{
		isDrawing = false;
		block.SetActive(false);
	}

	public void LoadContent()
	{
		btn_go = MMUIHelper.FindDeepChild(gameObject, "btn_go").gameObject;
		plate = MMUIHelper.FindDeepChild(gameObject, "plate").gameObject;
		label_times = MMUIHelper.FindDeepChild<UILabel>(gameObject, "label_times");
		label_boss = MMUIHelper.FindDeepChild<UILabel>(gameObject, "label_boss");
		label_timecount = MMUIHelper.FindDeepChild<UILabel>(gameObject, "label_timecount");
		block = MMUIHelper.FindDeepChild(gameObject, "block").gameObject;
	}

	public override void RefreshUI()
	{
		// Drops the marker left by the previous spin.
		if (tipsObject != null)
		{
			Destroy(tipsObject);
		}
		RefreshReward();
		label_times.text = LocalizationHelper.FormatString("LOCAL_TEXT_CS_35", "[FFF088FF]" + Singleton<TurnPlateManager>.Instance.BossKillTurnPlate.CurAvailableTimes.ToString() + "[-]");
		label_boss.text = LocalizationHelper.FormatString("LOCAL_TEXT_CS_36", "[FFF088FF](" + Singleton<TurnPlateManager>.Instance.BossKillTurnPlate.BossKilledNum.ToString() + "/10)[-]");
	}

	public void RefreshReward()
	{
		foreach (GameObject slot in rewards)
		{
			MMUIHelper.DestroyAllChildren(slot.transform);
		}
		// Slot i shows reward i, so rewards needs at least as many slots as AllRewardInfo has
		// entries.
		for (int i = 0; i < Singleton<TurnPlateManager>.Instance.BossKillTurnPlate.AllRewardInfo.Count; i++)
		{
			CommonRewardData reward = Singleton<TurnPlateManager>.Instance.BossKillTurnPlate.AllRewardInfo[i].Reward;
			GameObject rewardObject = GenerateReward(reward);
			// Unhandled reward types leave the slot empty and without a click handler.
			if (rewardObject == null)
			{
				continue;
			}
			rewardObject.transform.parent = rewards[i].transform;
			rewardObject.transform.localScale = Vector3.one;
			rewardObject.transform.localPosition = Vector3.zero;
			rewardObject.transform.localEulerAngles = Vector3.zero;
			// reward is declared inside the loop, so each slot's click shows its own reward.
			UIEventListener.Get(rewards[i]).onClick = delegate(GameObject btn)
			{
				RewardHelper.ShowCommonRewardTips(reward);
			};
		}
	}

	public void GetReward(GameObject btn)
	{
		// The out-of-spins check comes before the isDrawing guard, so the message still appears
		// during a spin.
		if (Singleton<TurnPlateManager>.Instance.BossKillTurnPlate.CurAvailableTimes <= 0)
		{
			MessageHelper.ShowShortMessage(new string[] { LocalizationHelper.FormatString("LOCAL_TEXT_CS_465") });
			return;
		}
		if (isDrawing)
		{
			return;
		}
		if (tipsObject != null)
		{
			Destroy(tipsObject);
		}
		isDrawing = true;
		// The result is fixed before the animation starts; reward.Id counts from 1, so the marker
		// goes under slot Id - 1.
		PlateRewardInfo reward = Singleton<TurnPlateManager>.Instance.BossKillTurnPlate.GetPlateReward();
		GameObject tipsInstance = Instantiate(tips);
		tipsInstance.transform.parent = rewards[reward.Id - 1].transform;
		tipsInstance.transform.localScale = new Vector3(2f, 2f, 2f);
		tipsInstance.transform.localEulerAngles = Vector3.zero;
		tipsInstance.transform.localPosition = new Vector3(5f, -35f, 0f);
		// The marker is created hidden and kept in tipsObject so that the next spin or refresh can
		// destroy it.
		tipsInstance.gameObject.SetActive(false);
		tipsInstance.name = "tips";
		tipsObject = tipsInstance;
		block.gameObject.SetActive(true);
		// Runs when the turntable calls back; it shows the reward and clears both guards so the
		// next spin can start.
		Action onFinish = delegate
		{
			RewardHelper.ShowCommonRewardPopup(new CommonRewardData[] { reward.Reward });
			block.SetActive(false);
			isDrawing = false;
		};
		plate.GetComponent<SceneTurntable>().ClickUIButton(reward, onFinish);
		// Hides the block after 6 seconds even if onFinish has not run yet; isDrawing stays set
		// until it does.
		TimeHelper.StartDelayAction(delegate
		{
			block.SetActive(false);
		}, 6f);
	}

	/// <summary>
	/// Instantiates the prefab matching the reward type: gold, diamond and honour share one, items
	/// use another, and genius and its fragments a third; any other type returns null.
	/// </summary>
	public GameObject GenerateReward(CommonRewardData reward)
	{
		switch (reward.RewardType)
		{
		case CommonRewardType.Gold:
		case CommonRewardType.Diamond:
		case CommonRewardType.Honour:
		{
			GameObject commonObject = Instantiate(common);
			commonObject.GetComponent<CommonRewardItemUI>().SetThisRewardInfo(reward);
			return commonObject;
		}
		case CommonRewardType.Item:
		{
			GameObject itemObject = Instantiate(item);
			itemObject.GetComponent<RewardItemUI>().SetThisRewardInfo(reward);
			return itemObject;
		}
		case CommonRewardType.GeniusFrag:
		case CommonRewardType.Genius:
		{
			GameObject geniusObject = Instantiate(genius);
			geniusObject.GetComponent<RewardGeniusItemUI>().SetThisRewardInfo(reward);
			return geniusObject;
		}
		default:
			return null;
		}
	}
}
