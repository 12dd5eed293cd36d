/*
 * Shows one privilege gift entry and handles its purchase. SetThisActivity stores the detail and
 * fills in name, discount, remaining count, rewards and price, switching between btn_get and
 * btn_finish on the RECEIVED status. GetReward checks, in order, the required card or privilege
 * level, whether the gift was already received, and whether the hero has enough diamonds. It stops
 * with a message at the first failed check, and only then asks EDActivityManager for the gift.
 * TimeLimitedItemData wraps a detail for a loop scroll view.
 */
using IxdeZo;
using IxdeZo.Data;
using FensaVel.UI;
using UnityEngine;

public class PriGiftItemUI : MonoBehaviour
{
	private UILabel label_name;

	private GameObject btn_get;

	private UILabel label_price;

	private GameObject btn_finish;

	private RewardPanelHelper rewardPanel;

	private UILabel label_discount;

	private UILabel label_leftTime;

	private PriviGiftDetailInfo pgDetailInfo;

	public PriGiftItemUI()
	{
	}

	private void LoadContent()
	{
		label_name = MMUIHelper.FindDeepChild<UILabel>(gameObject, "label_name");
		btn_get = MMUIHelper.FindDeepChild(gameObject, "btn_get").gameObject;
		label_price = MMUIHelper.FindDeepChild<UILabel>(gameObject, "label_price");
		btn_finish = MMUIHelper.FindDeepChild(gameObject, "btn_finish").gameObject;
		rewardPanel = MMUIHelper.FindDeepChild<RewardPanelHelper>(gameObject, "rewardPanel");
		label_discount = MMUIHelper.FindDeepChild<UILabel>(gameObject, "label_discount");
		label_leftTime = MMUIHelper.FindDeepChild<UILabel>(gameObject, "label_leftTime");
	}

	private void Awake()
	{
		LoadContent();
		// LoadContent runs first because btn_get is only assigned there.
		UIEventListener.Get(btn_get).onClick = new UIEventListener.VoidDelegate(GetReward);
	}

	public void SetThisActivity(PriviGiftDetailInfo pgDetail)
	{
		pgDetailInfo = pgDetail;
		RefreshUI();
	}

	public void RefreshUI()
	{
		label_name.text = pgDetailInfo.DetailDes;
		label_discount.text = pgDetailInfo.Discount;
		// The remaining count is AvailableTimes minus ReceiveTimes; for example, 3 and 1 show 2.
		label_leftTime.text = LocalizationHelper.FormatString("LOCAL_TEXT_CS_37", (pgDetailInfo.AvailableTimes - pgDetailInfo.ReceiveTimes).ToString());
		rewardPanel.SetCurrentReward(pgDetailInfo.RewardList);
		label_price.text = pgDetailInfo.Price.ToString();
		if (pgDetailInfo.Status == ActivityDetailStatus.RECEIVED)
		{
			btn_finish.gameObject.SetActive(true);
			btn_get.SetActive(false);
		}
		else
		{
			btn_get.SetActive(true);
			btn_finish.SetActive(false);
		}
	}

	public void GetReward(GameObject btn)
	{
		switch (pgDetailInfo.PriviType)
		{
		case ActivityPrivilegeType.MONTH_CARD:
			// Card gifts need the matching card; the dialog's callback opens the card purchase
			// window.
			if (!Singleton<MonthCardManager>.Instance.IsMonthCardUser)
			{
				MessageHelper.ShowNormalMessage(LocalizationHelper.FormatString("LOCAL_CS_TEXT_JG_2"), delegate
				{
					Singleton<MMUIManager>.Instance.OpenWindow("MonthCardPopup");
				}, false);
				return;
			}
			break;
		case ActivityPrivilegeType.ULTRA_CARD:
			if (!Singleton<MonthCardManager>.Instance.IsUltraCardUser)
			{
				MessageHelper.ShowNormalMessage(LocalizationHelper.FormatString("LOCAL_CS_TEXT_JG_3"), delegate
				{
					Singleton<MMUIManager>.Instance.OpenWindow("MonthCardPopup");
				}, false);
				return;
			}
			break;
		default:
			// Other types compare numeric enum values, so a user privilege at or above the gift's
			// type passes; for example, level 3 can take a type 2 gift.
			if ((int)Singleton<PrivilegeManager>.Instance.UserPrivilege < (int)pgDetailInfo.PriviType)
			{
				MessageHelper.ShowNormalMessage(LocalizationHelper.FormatString("LOCAL_CS_TEXT_JG_4"), delegate
				{
					Singleton<MMUIManager>.Instance.OpenWindow("EDPurchasePopup");
				}, false);
				return;
			}
			break;
		}
		// Checked after the privilege gate, so a user lacking the privilege gets the privilege
		// dialog even for a received gift.
		if (pgDetailInfo.Status == ActivityDetailStatus.RECEIVED)
		{
			MessageHelper.ShowShortMessage(new string[] { LocalizationHelper.FormatString("LOCAL_CS_TEXT_JG_13") });
			return;
		}
		// Both values are cast to int before comparing, and equal amounts are enough to proceed.
		if ((int)User.Me.CurHero.Diamond < (int)pgDetailInfo.Price)
		{
			MessageHelper.ShowShortMessage(new string[] { LocalizationHelper.FormatString("LOCAL_CS_TEXT_JG_14") });
			return;
		}
		Singleton<EDActivityManager>.Instance.TryGetPrivilegeGiftReward(pgDetailInfo);
	}

	public class TimeLimitedItemData : LoopItemData
	{
		public PriviGiftDetailInfo thisActivity;

		public TimeLimitedItemData(PriviGiftDetailInfo activity)
		{
			thisActivity = activity;
		}
	}
}
