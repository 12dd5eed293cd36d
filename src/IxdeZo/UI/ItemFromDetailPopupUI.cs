/*
 * Explains where an item comes from and offers two ways to get it. The opener passes an ItemInfo
 * under "ItemInfo", and RefreshUI fills the name, owned count, icon, frame, diamond price and a
 * source hint, and picks which source panel is visible. The buy button spends the current hero's
 * diamonds on one copy. The other buttons close the popup and open the map, a dungeon window or
 * the month-card popup. The popup listens on the "Data" message channel and redraws on an
 * "ItemChange" event while active, so the owned count follows item changes.
 */
using System;
using System.Collections;
using IxdeZo.Data;
using FensaVel.Guider;
using FensaVel.UI;
using UnityEngine;

namespace IxdeZo.UI
{
	public class ItemFromDetailPopupUI : MMUIBaseWindow
	{
		public ItemFromDetailPopupUI()
		{
			
		}
		
		public override void LoadContent()
		{
			base.LoadContent();
			this.outBg = MMUIHelper.FindDeepChild<UISprite>(base.gameObject, "bg");
			this.inBg = MMUIHelper.FindDeepChild<UISprite>(this.outBg.gameObject, "inBg");
			this.btn_close = MMUIHelper.FindDeepChild(this.outBg.gameObject, "btn_close").gameObject;
			this.itemIcon = MMUIHelper.FindDeepChild<UISprite>(this.outBg.gameObject, "itemIcon");
			this.itemFrame = MMUIHelper.FindDeepChild<UISprite>(this.itemIcon.gameObject, "iFrame");
			this.itemNum = MMUIHelper.FindDeepChild<UILabel>(this.outBg.gameObject, "label_curNum");
			this.itemName = MMUIHelper.FindDeepChild<UILabel>(this.outBg.gameObject, "label_itemName");
			this.label_diamondPrice = MMUIHelper.FindDeepChild<UILabel>(this.outBg.gameObject, "label_diamondTip");
			this.label_commonTip = MMUIHelper.FindDeepChild<UILabel>(this.outBg.gameObject, "label_commonTip");
			this.btn_commonTip = MMUIHelper.FindDeepChild(base.gameObject, "btn_commonTip").gameObject;
			this.btn_diamondTip = MMUIHelper.FindDeepChild(base.gameObject, "btn_diamondTip").gameObject;
			this.fromDiamondTip = MMUIHelper.FindDeepChild(base.gameObject, "fromDiamondTip").gameObject;
			this.fromUltraCard = MMUIHelper.FindDeepChild(base.gameObject, "fromUltraCard").gameObject;
			this.btn_ultraCard = MMUIHelper.FindDeepChild(base.gameObject, "btn_ultraCard").gameObject;
		}
		
		public override void OnInitialize()
		{
			base.OnInitialize();
			// Registration happens once at initialization; nothing in this class removes the
			// listener.
			this.Register("Data");
			UIEventListener.Get(this.btn_close).onClick = new UIEventListener.VoidDelegate(this.ClosePage);
			UIEventListener.Get(this.btn_commonTip).onClick = new UIEventListener.VoidDelegate(this.CommonTipGo);
			UIEventListener.Get(this.btn_diamondTip).onClick = new UIEventListener.VoidDelegate(this.DiamondTipGo);
			UIEventListener.Get(this.btn_ultraCard).onClick = new UIEventListener.VoidDelegate(this.OpenUltraCard);
		}
		
		public void Register(string type)
		{
			Singleton<MessageManager>.Instance.AddListener(new MessageDelegate(this.EventHandler), type);
		}
		
		public void EventHandler(string key, Hashtable hash)
		{
			// Events that arrive while the popup is hidden are ignored, because the next
			// OnWindowOpen redraws anyway.
			if (base.gameObject.activeSelf && key == "ItemChange")
			{
				this.RefreshUI();
			}
		}
		
		public override void OnWindowOpen(Hashtable hash, MMUIWindowInfo windowInfoData)
		{
			base.OnWindowOpen(hash, windowInfoData);
			// Without an "ItemInfo" entry, the previously stored item stays and the labels are not
			// redrawn.
			if (hash.ContainsKey("ItemInfo"))
			{
				this.thisItemInfo = (hash["ItemInfo"] as ItemInfo);
				this.RefreshUI();
			}
		}
		
		private void RefreshUI()
		{
			this.itemName.text = this.thisItemInfo.LocalName;
			// The owned count is looked up in the current hero's item list, with the item itself
			// as the key.
			this.itemNum.text = User.Me.CurHero.ItemInfoList[this.thisItemInfo].ToString();
			this.itemIcon.spriteName = ItemUIUtil.GetItemSpriteName(this.thisItemInfo);
			this.itemFrame.spriteName = ItemUIUtil.GetItemFrameSpriteName(this.thisItemInfo);
			// The item with ID 1 uses the month-card source panel, and every other item shows the
			// diamond panel. The same ID test drives the hint text below and the routing in
			// CommonTipGo.
			if (this.thisItemInfo.ID == 1)
			{
				this.fromUltraCard.SetActive(true);
				this.fromDiamondTip.SetActive(false);
			}
			else
			{
				this.fromUltraCard.SetActive(false);
				this.fromDiamondTip.SetActive(true);
			}
			this.label_diamondPrice.text = MMUIHelper.BuildString(new object[]
			{
				this.thisItemInfo.CommonDiamondPrice.ToString(),
				" ",
				LocalizationHelper.FormatString("LOCAL_CS_TEXT_OLD_79")
			});
			// Hint text: the ID 1 item gets its own text, store items get a fixed text, and any
			// other item gets a text formatted with its FromDungeonId.
			if (this.thisItemInfo.ID == 1)
			{
				this.label_commonTip.text = LocalizationHelper.FormatString("LOCAL_TEXT_CS_101");
			}
			else if (this.thisItemInfo.FromType == ItemInfo.ItemFromType.FromStore)
			{
				this.label_commonTip.text = LocalizationHelper.FormatString("LOCAL_CS_TEXT_OLD_75");
			}
			else
			{
				this.label_commonTip.text = LocalizationHelper.FormatString("LOCAL_CS_TEXT_OLD_76", new object[]
				{
					this.thisItemInfo.FromDungeonId
				});
			}
		}
		
		private void DiamondTipGo(GameObject button)
		{
			// Buys one copy when the hero has at least the price, so a balance exactly equal to
			// the price succeeds and ends at zero. The steps run in order: deduct, grant the item,
			// log the spend with the remaining balance, broadcast on "Data", then confirm. The
			// broadcast key is not "ItemChange", so this popup's own handler ignores it. A short
			// balance only shows a message and changes nothing.
			if (User.Me.CurHero.Diamond >= this.thisItemInfo.CommonDiamondPrice)
			{
				User.Me.CurHero.Diamond -= this.thisItemInfo.CommonDiamondPrice;
				User.Me.CurHero.AddNewItem(this.thisItemInfo, 1, RewardSourceType.FromItem);
				IxviVexDataLog.LogConsumeMoney(IxviVexDataLog.MoneyType.Diamond, (int)this.thisItemInfo.CommonDiamondPrice, (int)User.Me.CurHero.Diamond, IxviVexDataLog.ConsumeChangeType.BuyItem, "0");
				Singleton<MessageManager>.Instance.CastEvent("Data", "diamondTipsgo", null);
				MessageHelper.ShowShortMessage(new string[]
				{
					LocalizationHelper.FormatString("LOCAL_CS_TEXT_OLD_80")
				});
			}
			else
			{
				MessageHelper.ShowShortMessage(new string[]
				{
					LocalizationHelper.FormatString("LOCAL_CS_TEXT_OLD_62")
				});
			}
		}
		
		private void CommonTipGo(GameObject button)
		{
			// The popup closes before routing, so it is already gone even when the Artifact check
			// below stops the jump with a message.
			this.ClosePage(this.btn_close);
			// ID 1 and store items both lead to the big map, while other items lead toward their
			// source dungeon.
			if (this.thisItemInfo.ID == 1)
			{
				Singleton<MMUIManager>.Instance.OpenWindow("BigMapWindow", null);
			}
			else if (this.thisItemInfo.FromType == ItemInfo.ItemFromType.FromStore)
			{
				Singleton<MMUIManager>.Instance.OpenWindow("BigMapWindow", null);
			}
			else
			{
				if (!Singleton<GuiderManager>.Instance.UnlockedModuleList.Contains(ModuleEnum.Artifact))
				{
					MessageHelper.ShowShortMessage(new string[]
					{
						LocalizationHelper.FormatString("LOCAL_TEXT_CS_526")
					});
					return;
				}
				// An unlocked source dungeon opens its detail window with the id passed as
				// "DungeonId"; a locked one opens the general dungeon window instead.
				if (Singleton<DungeonManager>.Instance.IsDungeonUnlocked(this.thisItemInfo.FromDungeonId))
				{
					Singleton<MMUIManager>.Instance.OpenWindow("DungeonDetailWindow", MMUIHelper.Hash(new object[]
					{
						"DungeonId",
						this.thisItemInfo.FromDungeonId
					}));
				}
				else
				{
					Singleton<MMUIManager>.Instance.OpenWindow("DungeonWindow", null);
				}
			}
		}
		
		private void OpenUltraCard(GameObject button)
		{
			this.ClosePage(this.btn_close);
			Singleton<MMUIManager>.Instance.OpenWindow("MonthCardPopup", null);
		}
		
		private void ClosePage(GameObject button)
		{
			Singleton<MMUIManager>.Instance.CloseWindow("ItemFromDetailPopup");
		}
		
		private UISprite outBg;
		
		private UISprite inBg;
		
		private GameObject btn_close;
		
		private UISprite itemIcon;
		
		private UISprite itemFrame;
		
		private UILabel itemName;
		
		private UILabel itemNum;
		
		private UILabel label_diamondPrice;
		
		private UILabel label_commonTip;
		
		private GameObject btn_commonTip;
		
		private GameObject fromDiamondTip;
		
		private GameObject fromUltraCard;
		
		private GameObject btn_ultraCard;
		
		private GameObject btn_diamondTip;
		
		/// <summary>
		/// Item currently shown. It is set only in OnWindowOpen and read by every refresh and
		/// button handler.
		/// </summary>
		private ItemInfo thisItemInfo;
	}
}
