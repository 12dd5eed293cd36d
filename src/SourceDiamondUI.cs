/*
 * A button offering to buy an item with diamonds. SetDiamond stores the item, shows its diamond
 * price and wires the click. Awake must have found the widgets first. On click, when
 * RewardHelper.IsCostAvailable returns true for that price, one of the item is added to the
 * current hero, a "Data"/"BuyFeed" event is cast and a short message is shown.
 */
using FensaVel.UI;
using UnityEngine;
using IxdeZo;
using IxdeZo.Data;

public class SourceDiamondUI : MonoBehaviour {

	private GameObject btn_diamondTip;
	private UILabel label_diamondTip;
	private ItemInfo thisItem;

	void Awake()
	{
		btn_diamondTip = MMUIHelper.FindDeepChild( gameObject,"btn_diamondTip").gameObject;
		label_diamondTip = MMUIHelper.FindDeepChild<UILabel>(gameObject,"label_diamondTip");
	}

	public void SetDiamond(ItemInfo item)
	{
		thisItem = item;
		label_diamondTip.text = LocalizationHelper.FormatString("LOCAL_TEXT_CS_217",item.DiamondPrice.ToString());
		// Assigning onClick replaces any earlier handler, so calling SetDiamond again still leaves
		// one handler.
		UIEventListener.Get(btn_diamondTip).onClick=AddItem;
	}

	void AddItem(GameObject btn)
	{
		if (IxdeZo.Data.RewardHelper.IsCostAvailable(UsedItemType.Diamond, (int)thisItem.DiamondPrice, "purchase", IxviVexDataLog.ConsumeChangeType.Other))
		{
			IxdeZo.User.Me.CurHero.AddNewItem(thisItem, 1, RewardSourceType.DiamondBuy);
			MessageManager.Instance.CastEvent("Data","BuyFeed");
			MessageHelper.ShowShortMessage(new string[] { LocalizationHelper.FormatString("LOCAL_TEXT_CS_269") });
		}
	}
}
