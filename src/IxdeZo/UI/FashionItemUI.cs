/*
 * Bag grid cell for one fashion. SetFashionItemInfo stores the fashion, RefreshUI fills the icon,
 * frame, name, new mark and count, and a click opens FashionShowPopup with the fashion. Awake
 * finds the parts. The UIButton and the count label are optional, so the same script works on
 * prefabs without them.
 */
using IxdeZo.Data;
using FensaVel.UI;
using UnityEngine;

namespace IxdeZo.UI
{
	public class FashionItemUI : MonoBehaviour
    {
        UISprite fashionIcon;
        UISprite fashionFrame;
        UILabel fashionName;
        UILabel label_num;
        GameObject isNew;
        FashionInfo thisFashionInfo;

        /// <summary>
        /// List data that wraps one FashionInfo for a loop list cell.
        /// </summary>
        public class BagFashionItemData : LoopItemData
        {
            public FashionInfo FashionData;
            public BagFashionItemData(FashionInfo fashionData)
            {
                this.FashionData = fashionData;
            }
        }

        private void Awake()
        {
            this.LoadContent();
        }

        private void LoadContent()
        {
            fashionIcon = this.GetComponent<UISprite>();
            fashionFrame = MMUIHelper.FindDeepChild<UISprite>(this.gameObject, "frame");
            fashionName = MMUIHelper.FindDeepChild<UILabel>(this.gameObject, "label_name");
            label_num = MMUIHelper.FindDeepChild<UILabel>(this.gameObject, "label_num");
            isNew = MMUIHelper.FindDeepChild(this.gameObject, "isNew").gameObject;
        }

        private void OnClick()
        {
            // Nothing opens until a fashion has been set.
            if (thisFashionInfo != null)
            {
                Singleton<MMUIManager>.Instance.OpenWindow("FashionShowPopup", MMUIHelper.Hash(new object[]
                {
                    "FashionInfo", thisFashionInfo
                }));
            }
        }


        public void SetFashionItemInfo(FashionInfo fashion)
        {
            this.thisFashionInfo = fashion;
            RefreshUI();
        }


        /// <summary>
        /// Icon at the base depth, frame 5 above, new mark sprite 10 above and its label 11 above;
        /// a base of 20 gives 20, 25, 30 and 31.
        /// </summary>
        public void SetDepth(int baseDepth)
        {
            this.fashionIcon.depth = baseDepth;
            this.fashionFrame.depth = baseDepth + 5;
            this.isNew.GetComponent<UISprite>().depth = baseDepth + 10;
            this.isNew.GetComponentInChildren<UILabel>().depth = baseDepth + 11;
        }

        private void RefreshUI()
        {
            fashionIcon.spriteName = EquipUIUtil.GetFashionSpriteName(thisFashionInfo);
            if (this.GetComponent<UIButton>() != null)
            {
                // Keeps the button's normal state on this fashion's icon.
                this.GetComponent<UIButton>().normalSprite = EquipUIUtil.GetFashionSpriteName(thisFashionInfo);
            }
            fashionName.text = thisFashionInfo.LocalName;
            fashionFrame.spriteName = EquipUIUtil.GetFashionFrameName(this.thisFashionInfo);
            // Unlike the change list, the new mark here shows for a new fashion whether it is worn
            // or not.
            if (thisFashionInfo.IsNew)
            {
                isNew.SetActive(true);
            }
            else
            {
                isNew.SetActive(false);
            }
            if (this.label_num != null)
            {
                // The count is always "x1", whatever the fashion.
                this.label_num.text = "x1";
            }
        }
    }
}
