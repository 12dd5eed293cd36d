/*
 * Shows one pet store cell and sells it on click. Awake finds the name, count, price and icon
 * children. It binds the purchase button to PetStoreManager.SellItem with whatever StoreItemInfo
 * is current at click time. SetStoreItem stores the entry and redraws it. All four icon roots are
 * hidden, the price is set, and one root is shown and filled according to the reward type. A click
 * on that icon opens the reward tips.
 */
using UnityEngine;
using IxdeZo.UI;
using IxdeZo.Data;
using IxdeZo;
using FensaVel.UI;

public class PetStoreItemUI : MonoBehaviour
{
    //控件

    UILabel label_name;
    UILabel label_num;
    UILabel label_price;

    GameObject item;
    GameObject pet;
    GameObject common;
    GameObject genius;

    GameObject btn_purchase;

    //数据
    StoreItemInfo thisStoreItemInfo;

    public void LoadContent()
    {
        label_name = MMUIHelper.FindDeepChild<UILabel>(gameObject, "label_name");
        label_num = MMUIHelper.FindDeepChild<UILabel>(gameObject, "label_num");

        item = MMUIHelper.FindDeepChild(gameObject, "item").gameObject;
        pet = MMUIHelper.FindDeepChild(gameObject, "pet").gameObject;
        common = MMUIHelper.FindDeepChild(gameObject, "common").gameObject;
        genius = MMUIHelper.FindDeepChild(gameObject, "genius").gameObject;

        label_price = MMUIHelper.FindDeepChild<UILabel>(gameObject, "label_price");

        btn_purchase = MMUIHelper.FindDeepChild(gameObject, "btn_purchase").gameObject;
    }

    public void Awake()
    {
        LoadContent();

        // The lambda reads the field when clicked, so it sells the entry from the latest
        // SetStoreItem call.
        UIEventListener.Get(btn_purchase).onClick = (btn) =>
            {
                Singleton<PetStoreManager>.Instance.SellItem(thisStoreItemInfo);
            };
    }

    public void SetStoreItem(StoreItemInfo item)
    {
        thisStoreItemInfo = item;

        RefreshUI();
    }

    public void RefreshUI()
    {
        // Every root is hidden first so a reused cell never shows two icons at once.
        item.SetActive(false);
        common.SetActive(false);
        pet.SetActive(false);
        genius.SetActive(false);

        label_price.text = thisStoreItemInfo.Price.ToString();
        // Equip and types without a case show no icon and set no name or count; only the price is
        // written.
        switch (thisStoreItemInfo.RewardType)
        {
            case CommonRewardType.Equip:
                break;
            case CommonRewardType.GeniusFrag:
            case CommonRewardType.Genius:
                genius.gameObject.SetActive(true);
                label_name.text = thisStoreItemInfo.Genius.LocalName;
                // A Value of 5 gives "x5".
                label_num.text = "x" + thisStoreItemInfo.Value;
                genius.GetComponent<UIButton>().normalSprite = GeniusUIUtil.GetGeniusIconSprite(thisStoreItemInfo.Genius);

                CommonRewardData geniusFrag = new CommonRewardData(thisStoreItemInfo.RewardType, thisStoreItemInfo.Genius, (int)thisStoreItemInfo.Value);
                genius.GetComponent<IRewardSet>().SetThisRewardInfo(geniusFrag);
                // Assigning onClick replaces the previous handler, so repeated refreshes don't
                // stack tips.
                UIEventListener.Get(genius).onClick = (go) =>
                {
                    RewardHelper.ShowCommonRewardTips(geniusFrag);
                };
                break;
            case CommonRewardType.Item:
                item.gameObject.SetActive(true);
                label_name.text = thisStoreItemInfo.Item.LocalName;
                label_num.text = "x" + thisStoreItemInfo.Value;
                // Item icons get their sprite, pressed-state sprite and frame set directly instead
                // of through IRewardSet.
                item.GetComponent<UISprite>().spriteName = ItemUIUtil.GetItemSpriteName(thisStoreItemInfo.Item);
                item.GetComponent<UIButton>().normalSprite = ItemUIUtil.GetItemSpriteName(thisStoreItemInfo.Item);
                MMUIHelper.FindDeepChild<UISprite>(item, "frame").spriteName = ItemUIUtil.GetItemFrameSpriteName(thisStoreItemInfo.Item);

                CommonRewardData itemInfo = new CommonRewardData(CommonRewardType.Item,thisStoreItemInfo.Item,(int)thisStoreItemInfo.Value);
                UIEventListener.Get(item).onClick = (go) =>
                {
                    RewardHelper.ShowCommonRewardTips(itemInfo);
                };

	            break;
            case CommonRewardType.PetFrag:
            case CommonRewardType.Pet:
                pet.gameObject.SetActive(true);

                label_name.text = thisStoreItemInfo.Pet.LocalName;
                label_num.text = "x" + thisStoreItemInfo.Value;
                pet.GetComponent<UIButton>().normalSprite = PetUIUtil.GetPetIconName(thisStoreItemInfo.Pet);

                // Fragments and whole pets share the pet root; the reward type passed on here
                // keeps them apart in the tips.
                CommonRewardData petfrag = new CommonRewardData(thisStoreItemInfo.RewardType, thisStoreItemInfo.Pet, (int)thisStoreItemInfo.Value);

                pet.GetComponent<IRewardSet>().SetThisRewardInfo(petfrag);
                UIEventListener.Get(pet).onClick = (go) =>
                {
                    RewardHelper.ShowCommonRewardTips(petfrag); 
                };

                break;
        }


        
    }
}
