/*
 * Bag grid cell for one item. SetItemInfo stores the item and sets the mark, and RefreshUI shows
 * the hero's count for it along with its icon and frame. OnClick opens a window chosen by item id
 * and item type. Awake finds the parts, and the cell's own UISprite serves as the icon.
 */
using UnityEngine;
using IxdeZo.Data;

namespace IxdeZo.UI
{
	public class ItemUI : MonoBehaviour
    {
        UILabel num;
        UISprite itemIcon;
        UISprite itemFrame;
        GameObject isNew;
        ItemInfo thisItemInfo;

        /// <summary>
        /// List data that wraps one ItemInfo for a loop list cell.
        /// </summary>
        public class BagItemData : FensaVel.UI.LoopItemData
        {
			public ItemInfo ItemData;
            public BagItemData(ItemInfo itemData)
            {
                this.ItemData = itemData;
            }
        }

        private void Awake()
        {
            this.LoadContent();
        }

        // Use this for initialization
        void Start()
        {

        }

        // Update is called once per frame
        void Update()
        {

        }

        private void OnClick()
        {
            // Item id 34 is handled before any type check and always opens PetColorPopup.
            if (thisItemInfo.ID == 34)
            {
                Singleton<FensaVel.UI.MMUIManager>.Instance.OpenWindow("PetColorPopup");
                return;
            }
            // Use items, jewel boxes and random boxes open SellItemPopup with CurSelect set to
            // "Use". The three choose-box types go to RewardHelper.ShowChooseReward, and any other
            // type opens BagItemDetailPopup.
            if (thisItemInfo.ThisItemType == ItemType.UseItem || thisItemInfo.ThisItemType == ItemType.JewelBox || thisItemInfo.ThisItemType == ItemType.RandomBox)
            {
                Singleton<FensaVel.UI.MMUIManager>.Instance.OpenWindow("SellItemPopup", FensaVel.UI.MMUIHelper.Hash(new object[]
                {
                    "ItemInfo", this.thisItemInfo,
                    "CurSelect", "Use"
                }
                    ));
            }
            else if (thisItemInfo.ThisItemType == ItemType.JewelChooseBox || thisItemInfo.ThisItemType == ItemType.ChooseBox ||thisItemInfo.ThisItemType == ItemType.ManyChooseBox)
            {
                RewardHelper.ShowChooseReward(thisItemInfo);
            }
            else 
            {
                Singleton<FensaVel.UI.MMUIManager>.Instance.OpenWindow("BagItemDetailPopup", FensaVel.UI.MMUIHelper.Hash(new object[]
                {
                    "ItemInfo", this.thisItemInfo,
                }
                    ));
            }
        }
        public void SetItemInfo(ItemInfo itemInfo)
        {
            thisItemInfo = itemInfo;
            // Here the isNew mark follows IsJewelBox, and it is set before RefreshUI runs.
            if (thisItemInfo.IsJewelBox)
            {
                isNew.SetActive(true);
            }
            else
            {
                isNew.SetActive(false);
            }
            RefreshUI();
        }

        private void RefreshUI()
        {
            // The count is read from the hero's ItemInfoList for this item on each refresh, not
            // stored in the cell.
            num.text = User.Me.CurHero.ItemInfoList[thisItemInfo].ToString();
            itemIcon.spriteName = ItemUIUtil.GetItemSpriteName(thisItemInfo);
            // itemIcon is this object's own sprite, so this sets the normal sprite on the cell's
            // button.
            this.itemIcon.GetComponent<UIButton>().normalSprite = ItemUIUtil.GetItemSpriteName(thisItemInfo);
            itemFrame.spriteName = ItemUIUtil.GetItemFrameSpriteName(thisItemInfo);
        }

        private void LoadContent()
        {
            num = FensaVel.UI.MMUIHelper.FindDeepChild<UILabel>(this.gameObject, "num");
            itemIcon = this.GetComponent<UISprite>();
            itemFrame = FensaVel.UI.MMUIHelper.FindDeepChild<UISprite>(this.gameObject, "frame");
            isNew = FensaVel.UI.MMUIHelper.FindDeepChild(this.gameObject, "isNew").gameObject;
        }
    }
}
