/*
 * Shows one item needed for a rank-up: its icon, its frame, the owned and needed counts, and an
 * add button that opens ItemFromDetailPopup for that item. The display is refreshed only from
 * SetItemInfo, so the counts do not change until it is called again.
 */
using FensaVel.UI;
using UnityEngine;
using IxdeZo.Data;

namespace IxdeZo.UI
{
    public class rankUpItemUI : MonoBehaviour
    {
        UISprite itemIcon;
        UISprite itemFrame;
        UILabel num;
        GameObject btn_add;

        ItemInfo thisItemInfo;
        int needValue;

        void Awake()
        {
            LoadContent();
            UIEventListener.Get(btn_add).onClick = OpenDetail;
        }

        void LoadContent()
        {
            itemIcon = MMUIHelper.FindDeepChild<UISprite>(gameObject, "item");
            itemFrame = MMUIHelper.FindDeepChild<UISprite>(gameObject, "frame");
            num = MMUIHelper.FindDeepChild<UILabel>(gameObject, "num");
            btn_add = MMUIHelper.FindDeepChild(gameObject, "btn_add").gameObject;
        }

        public void SetItemInfo(ItemInfo item, int num)
        {
            thisItemInfo = item;
            needValue = num;

            RefreshUI();
        }

        void RefreshUI()
        {
            itemIcon.spriteName = ItemUIUtil.GetItemSpriteName(thisItemInfo);
            itemFrame.spriteName = ItemUIUtil.GetItemFrameSpriteName(thisItemInfo);
            // Reads the owned amount from ItemInfoList. With enough items the icon is opaque and
            // the add button is hidden; otherwise the icon is drawn at alpha 0.65 with the button
            // shown. For example, owning 3 of 5 needed shows "3/5", dimmed.
            int myNum = (int)User.Me.CurHero.ItemInfoList[thisItemInfo];
            if (myNum >= needValue)
            {
                itemIcon.color = new Color(1, 1, 1, 1);
                btn_add.SetActive(false);

                num.text = User.Me.CurHero.ItemInfoList[thisItemInfo].ToString() + "/" + needValue;
            }
            else
            {
                itemIcon.color = new Color(1, 1, 1, 0.65f);
                btn_add.SetActive(true);

                num.text = User.Me.CurHero.ItemInfoList[thisItemInfo].ToString() + "/" + needValue;
            }
        }

        void OpenDetail(GameObject button)
        {
            MMUIManager.Instance.OpenWindow("ItemFromDetailPopup", MMUIHelper.Hash("ItemInfo", thisItemInfo));
        }

    }
}
