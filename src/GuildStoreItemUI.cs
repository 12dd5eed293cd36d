/*
 * Renders one slot of the guild store and lets the player buy it. Awake finds the child widgets
 * and hooks the purchase button to GuildStoreManager.PurchaseItem. SetStoreItem stores the entry
 * and calls RefreshUI. RefreshUI can also be called again on its own, to redraw the same entry
 * after its data changes. It hides all three icon variants, sets the price, shows the one variant
 * that matches the reward type with its name, count and tip, and toggles the sold-out overlay.
 */
using FensaVel.UI;
using UnityEngine;
using IxdeZo.Data;
using IxdeZo.UI;

public class GuildStoreItemUI : MonoBehaviour
{
	
	private UILabel label_name;
	private UILabel label_num;
	private GameObject item;
	private GameObject pet;
	private GameObject common;
	private GameObject genius;
	private UILabel label_price;
	private GameObject btn_purchase;
	private GameObject SoldOut;
	
	/// <summary>
	/// Set by SetStoreItem and read by RefreshUI and by the purchase click. RefreshUI must not run
	/// before an entry is set.
	/// </summary>
	private GuildStoreItemInfo thisStoreItemInfo;	
	
	public void LoadContent()
	{
		this.label_name = MMUIHelper.FindDeepChild<UILabel>(this.gameObject, "label_name");
		this.label_num = MMUIHelper.FindDeepChild<UILabel>(this.gameObject, "label_num");
		this.item = MMUIHelper.FindDeepChild(this.gameObject, "item").gameObject;
		this.pet = MMUIHelper.FindDeepChild(this.gameObject, "pet").gameObject;
		this.common = MMUIHelper.FindDeepChild(this.gameObject, "common").gameObject;
		this.genius = MMUIHelper.FindDeepChild(this.gameObject, "genius").gameObject;
		this.label_price = MMUIHelper.FindDeepChild<UILabel>(this.gameObject, "label_price");
		this.btn_purchase = MMUIHelper.FindDeepChild(this.gameObject, "btn_purchase").gameObject;
		this.SoldOut = MMUIHelper.FindDeepChild(this.gameObject, "soldOut").gameObject;
	}
	
	public void Awake()
	{
		this.LoadContent();
		// The delegate reads the field when clicked, so it always buys the entry most recently
		// given to SetStoreItem.
		UIEventListener.Get(this.btn_purchase).onClick = delegate(GameObject go)
		{
			GuildStoreManager.Instance.PurchaseItem(this.thisStoreItemInfo);
		};
	}
	
	public void SetStoreItem(GuildStoreItemInfo item)
	{
		this.thisStoreItemInfo = item;
		this.RefreshUI();
	}
	
	public void RefreshUI()
	{
		// 先全部隐藏
		this.item.SetActive(false);
		this.common.SetActive(false);
		this.pet.SetActive(false);
		this.genius.SetActive(false);
		
		// 价格
		this.label_price.text = this.thisStoreItemInfo.Price.ToString();
		
		// 然后按物品类型展示出来
		switch (this.thisStoreItemInfo.RewardType)
		{
		// Equip shows no icon and leaves the name and count labels with whatever text they had
		// before.
		case CommonRewardType.Equip:
			break;
		case CommonRewardType.GeniusFrag:
		// Genius and GeniusFrag share the genius icon. The count label is "x" followed by Value,
		// for example Value 5 gives "x5". Value is cast to int for the reward data.
		case CommonRewardType.Genius:
			this.genius.gameObject.SetActive(true);
			this.label_name.text = this.thisStoreItemInfo.Genius.LocalName;
			this.label_num.text = "x" + this.thisStoreItemInfo.Value.ToString();
			this.genius.GetComponent<UIButton>().normalSprite = GeniusUIUtil.GetGeniusIconSprite(this.thisStoreItemInfo.Genius);
			
			CommonRewardData geniusFrag = new CommonRewardData(thisStoreItemInfo.RewardType,thisStoreItemInfo.Genius,(int)thisStoreItemInfo.Value);
			
			this.genius.GetComponent<IRewardSet>().SetThisRewardInfo(geniusFrag);
			
			// onClick is assigned rather than added to, so each refresh replaces the tip handler
			// and only the latest reward data is shown.
			UIEventListener.Get(genius).onClick = delegate(GameObject go)
				{
					RewardHelper.ShowCommonRewardTips(geniusFrag);
				};
			break;
		case CommonRewardType.Item:
			this.item.gameObject.SetActive(true);
			this.label_name.text = this.thisStoreItemInfo.Item.LocalName;
			this.label_num.text = "x" + this.thisStoreItemInfo.Value.ToString();
			this.item.GetComponent<UISprite>().spriteName = ItemUIUtil.GetItemSpriteName(this.thisStoreItemInfo.Item);
			// The item icon uses the same sprite name for the sprite and for the button's normal
			// state, so the button shows the same icon.
			this.item.GetComponent<UIButton>().normalSprite = ItemUIUtil.GetItemSpriteName(this.thisStoreItemInfo.Item);
			
			MMUIHelper.FindDeepChild<UISprite>(item, "frame").spriteName = ItemUIUtil.GetItemFrameSpriteName(thisStoreItemInfo.Item);
			
			// The item branch always uses CommonRewardType.Item. Unlike the genius and pet
			// branches, it does not pass its data to IRewardSet.
			CommonRewardData itemInfo = new CommonRewardData(CommonRewardType.Item,thisStoreItemInfo.Item,(int)thisStoreItemInfo.Value);
			
			UIEventListener.Get(item).onClick = delegate(GameObject go)
			{
				RewardHelper.ShowCommonRewardTips(itemInfo);
			};
			break;
		case CommonRewardType.PetFrag:
		case CommonRewardType.Pet:
			this.pet.gameObject.SetActive(true);
			this.label_name.text = this.thisStoreItemInfo.Pet.LocalName;
			this.label_num.text = "x" + this.thisStoreItemInfo.Value.ToString();
			this.pet.GetComponent<UIButton>().normalSprite = PetUIUtil.GetPetIconName(this.thisStoreItemInfo.Pet);
			
			CommonRewardData petfrag = new CommonRewardData(thisStoreItemInfo.RewardType, thisStoreItemInfo.Pet,(int)thisStoreItemInfo.Value);
			this.pet.GetComponent<IRewardSet>().SetThisRewardInfo(petfrag);
			
			UIEventListener.Get(pet).onClick = delegate(GameObject go)
			{
				RewardHelper.ShowCommonRewardTips(petfrag);
			};
			break;
		}
		
		// 设置售罄效果
		if (this.thisStoreItemInfo.IsSoldOut)
		{
			this.SoldOut.gameObject.SetActive(true);
		}
		else
		{
			this.SoldOut.gameObject.SetActive(false);
		}
		
	}

}
