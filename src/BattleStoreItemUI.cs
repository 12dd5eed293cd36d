/*
 * Displays one guild battle store entry and forwards purchases to the store manager. Awake caches
 * the child widgets through LoadContent and wires the purchase button. The click handler reads
 * thisStoreItemInfo when clicked, so it buys whatever entry was last passed to SetStoreItem.
 * RefreshUI hides every reward icon group, then shows and fills only the group that matches the
 * entry's reward type, and toggles the sold-out marker.
 */
using IxdeZo.UI;
using IxdeZo.Data;
using FensaVel.UI;
using UnityEngine;
using UnityEngine.Scripting;

[Preserve]
public class BattleStoreItemUI : MonoBehaviour
{
	/// <summary>
	/// The name and count labels are shared by every reward type; only the visible icon group
	/// changes between entries.
	/// </summary>
	UILabel label_name;
	UILabel label_num;
	UILabel label_price;
	
	GameObject item;
	
	GameObject pet;
	GameObject common;
	GameObject genius;
	
	GameObject btn_purchase;
	GameObject SoldOut;
	
	/// <summary>
	/// The entry on display, read by both RefreshUI and the purchase handler.
	/// </summary>
	BattleStoreItemInfo thisStoreItemInfo;

	/// <summary>
	/// Each child is looked up by its name, so the prefab must contain objects with exactly these
	/// names or the matching lookup fails.
	/// </summary>
	public void LoadContent()
	{
		this.label_name = MMUIHelper.FindDeepChild<UILabel>(gameObject, "label_name");
		this.label_num = MMUIHelper.FindDeepChild<UILabel>(gameObject, "label_num");

		this.item = MMUIHelper.FindDeepChild(gameObject, "item").gameObject;
		this.pet = MMUIHelper.FindDeepChild(gameObject, "pet").gameObject;
		this.common = MMUIHelper.FindDeepChild(gameObject, "common").gameObject;
		this.genius = MMUIHelper.FindDeepChild(gameObject, "genius").gameObject;

        this.label_price = MMUIHelper.FindDeepChild<UILabel>(gameObject, "label_price");
        this.btn_purchase = MMUIHelper.FindDeepChild(gameObject, "btn_purchase").gameObject;
		this.SoldOut = MMUIHelper.FindDeepChild(gameObject, "soldOut").gameObject;

	}
	
    public void Awake()
    {
        LoadContent();

        // The lambda reads the field at click time instead of capturing an entry, so a later
        // SetStoreItem redirects the next purchase without rewiring the button.
        UIEventListener.Get(btn_purchase).onClick = btn =>
        {
            Singleton<GuildBattleStoreManager>.Instance.PurchaseItem(thisStoreItemInfo);
        };
    }
    
    public void SetStoreItem(BattleStoreItemInfo item)
    {
        thisStoreItemInfo = item;
        RefreshUI();
    }
    
    #region refresh
    public void RefreshUI()
    {
       	// Every group is hidden first so a reused row never keeps the previous entry's icon; for
       	// Equip all of them stay hidden.
       	this.item.SetActive(false);
		this.common.SetActive(false);
		this.pet.SetActive(false);
		this.genius.SetActive(false);
		
		label_price.text = thisStoreItemInfo.Price.ToString();
		switch(thisStoreItemInfo.RewardType)
		{
			case CommonRewardType.Equip:
				break;
			// Genius and genius fragments share one display; the entry's own reward type goes into
			// the reward data, so each kind keeps its type.
			case CommonRewardType.GeniusFrag:
			case CommonRewardType.Genius:
				genius.gameObject.SetActive(true);
				label_name.text = thisStoreItemInfo.Genius.LocalName;
				// The count is prefixed with x, so a Value of 5 shows as x5.
				label_num.text = "x" + thisStoreItemInfo.Value.ToString();
				genius.GetComponent<UIButton>().normalSprite = GeniusUIUtil.GetGeniusIconSprite(thisStoreItemInfo.Genius);
				CommonRewardData geniusFrag = new CommonRewardData(thisStoreItemInfo.RewardType,
				                                                   thisStoreItemInfo.Genius,
				                                                   (int)thisStoreItemInfo.Value);
				genius.GetComponent<IRewardSet>().SetThisRewardInfo(geniusFrag);
				// Assigning onClick replaces the earlier handler, so repeated refreshes leave a
				// single tip handler on the icon.
				UIEventListener.Get(genius).onClick = go => {
					RewardHelper.ShowCommonRewardTips(geniusFrag);
				};
				break;
			case CommonRewardType.Item:
				item.gameObject.SetActive(true);
				label_name.text = thisStoreItemInfo.Item.LocalName;
				label_num.text = "x" + thisStoreItemInfo.Value.ToString();
				item.GetComponent<UISprite>().spriteName = ItemUIUtil.GetItemSpriteName(thisStoreItemInfo.Item);
				// UIButton restores normalSprite after press and hover states, so it is set to the
				// same name as the sprite.
				item.GetComponent<UIButton>().normalSprite = ItemUIUtil.GetItemSpriteName(thisStoreItemInfo.Item);
				MMUIHelper.FindDeepChild<UISprite>(item,"frame").spriteName = ItemUIUtil.GetItemFrameSpriteName(thisStoreItemInfo.Item);
				// Unlike genius and pet, this reward data is not handed to an IRewardSet
				// component; it only feeds the click tip.
				CommonRewardData itemInfo = new CommonRewardData(CommonRewardType.Item,
				                                                 thisStoreItemInfo.Item,
				                                                 (int)thisStoreItemInfo.Value);
				UIEventListener.Get(item).onClick = go => {
					RewardHelper.ShowCommonRewardTips(itemInfo);
				};
				break;
			// Pets and pet fragments share one display, following the same pattern as the genius
			// case.
			case CommonRewardType.PetFrag:
			case CommonRewardType.Pet:
				pet.gameObject.SetActive(true);
				label_name.text = thisStoreItemInfo.Pet.LocalName;
				label_num.text = "x" + thisStoreItemInfo.Value.ToString();
				pet.GetComponent<UIButton>().normalSprite = PetUIUtil.GetPetIconName(thisStoreItemInfo.Pet);
				CommonRewardData petfrag = new CommonRewardData(thisStoreItemInfo.RewardType,
                                                                thisStoreItemInfo.Pet,
                                                                (int)thisStoreItemInfo.Value);
				pet.GetComponent<IRewardSet>().SetThisRewardInfo(petfrag);
				UIEventListener.Get(pet).onClick = go => {
					RewardHelper.ShowCommonRewardTips(petfrag);
				};
				break;		
		}
		// The sold-out marker is set explicitly in both branches so a reused row drops the
		// previous entry's state.
		if(thisStoreItemInfo.IsSoldOut == true)
		{
			SoldOut.gameObject.SetActive(true);
		}
		else
		{
			SoldOut.gameObject.SetActive(false);
		}
    }
    #endregion
}
