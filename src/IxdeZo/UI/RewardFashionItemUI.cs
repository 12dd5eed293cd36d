/*
 * Shows one fashion item as a reward: icon, frame, name, a fixed amount and a "new" badge. Awake
 * caches the widgets. SetFashionItemInfo stores the item and redraws, and SetDepth can restack the
 * parts. It does not implement IRewardSet, so it takes a FashionInfo rather than a
 * CommonRewardData.
 */
using IxdeZo.Data;
using UnityEngine;
using FensaVel.UI;

namespace IxdeZo.UI
{
    public class RewardFashionItemUI : MonoBehaviour
    {
        // Use this for initialization
        void Awake()
        {
            LoadContent();
        }

        UISprite fashionIcon;
        UISprite fashionFrame;
        UILabel fashionName;
        UILabel label_num;
        GameObject isNew;

        FashionInfo thisFashionInfo;

        void LoadContent()
        {
            fashionIcon = GetComponent<UISprite>();
            fashionFrame = MMUIHelper.FindDeepChild<UISprite>(gameObject, "frame");
            fashionName = MMUIHelper.FindDeepChild<UILabel>(gameObject, "label_name");
            label_num = MMUIHelper.FindDeepChild<UILabel>(gameObject, "label_num");
            isNew = MMUIHelper.FindDeepChild(gameObject, "isNew").gameObject;
        }

        public void SetFashionItemInfo(FashionInfo fashion)
        {
            thisFashionInfo = fashion;
            RefreshUI();
        }

        /// <summary>
        /// Keeps a fixed stacking order above baseDepth. With baseDepth 20, the icon is 20, the
        /// frame 25, the badge sprite 30 and its label 31, so the frame sits over the icon and the
        /// badge text over the badge.
        /// </summary>
        public void SetDepth(int baseDepth)
        {
            fashionIcon.depth = baseDepth;
            fashionFrame.depth = baseDepth + 5;
            isNew.GetComponent<UISprite>().depth = baseDepth + 10;
            isNew.GetComponentInChildren<UILabel>().depth = baseDepth + 11;
        }

        void RefreshUI()
        {
            fashionIcon.spriteName = EquipUIUtil.GetFashionSpriteName(thisFashionInfo);
            // If the object also has a UIButton, its normal sprite is set to the same icon, so the
            // button's state sprite matches the shown fashion.
            if (GetComponent<UIButton>() != null)
            {
                GetComponent<UIButton>().normalSprite = EquipUIUtil.GetFashionSpriteName(thisFashionInfo);
            }
            fashionName.text = thisFashionInfo.LocalName;
            fashionFrame.spriteName = EquipUIUtil.GetFashionFrameName(thisFashionInfo);
            if (thisFashionInfo.IsNew)
            {
                isNew.SetActive(true);
            }
            else
            {
                isNew.SetActive(false);
            }
            if (label_num != null)
            {
                // A fashion reward always shows an amount of one.
                label_num.text = "x1";
            }
        }
    }
}
