/*
 * Grid cell for one jewel type with a count. SetItemInfo sets both the jewel and the count,
 * SetJewelNum changes only the count, and each is followed by RefreshUI. A click runs the delegate
 * given to SetClickDelegate, if any. JewelComparer orders cells for sorting.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using IxdeZo.Data;
using FensaVel.UI;

namespace IxdeZo.UI
{
    public class JewelItemUI : MonoBehaviour
    {

        UILabel num;
        UISprite itemIcon;
        UISprite itemFrame;

        [HideInInspector]
        public JewelBaseInfo thisJewelInfo;

        /// <summary>
        /// Kept apart from thisJewelInfo so SetJewelNum can update the count alone. SetItemInfo
        /// must run first, because RefreshUI reads thisJewelInfo.
        /// </summary>
        int JewelNum;

        System.Action clickDelegate;

        public class JewelComparer : IComparer<JewelItemUI>
        {

            /// <summary>
            /// Orders by jewel type, then effect type, then level, each descending because every
            /// CompareTo is negated. For equal types, levels 3 and 5 give -(3.CompareTo(5)) = 1, so
            /// the level 5 cell comes first.
            /// </summary>
            public int Compare(JewelItemUI a, JewelItemUI b)
            {
                var aInfo = a.thisJewelInfo;
                var bInfo = b.thisJewelInfo;
                int compare1 = -aInfo.ThisJewelType.CompareTo(bInfo.ThisJewelType);
                if (compare1 != 0)
                {
                    return (compare1);
                }
                int compare2 = -aInfo.JewelEffectlType.CompareTo(bInfo.JewelEffectlType);
                if (compare2 != 0)
                {
                    return (compare2);
                }
                return -aInfo.Level.CompareTo(bInfo.Level);
            }

        }
		
        private void Awake()
        {
            LoadContent();
        }

        void Start()
        {

        }

        void Update()
        {

        }

        private void OnClick()
        {
            if (clickDelegate != null)
            clickDelegate();
        }

        public void SetJewelNum(int num)
        {
            this.JewelNum = num;
            RefreshUI();
        }
        public void SetItemInfo(JewelBaseInfo itemInfo,int num)
        {
            thisJewelInfo = itemInfo;
            this.JewelNum = num;
            RefreshUI();
        }

        public void SetClickDelegate(System.Action click)
        {
            this.clickDelegate = click;
        }

        private void RefreshUI()
        {
            num.text = JewelNum.ToString();
            itemIcon.spriteName = JewelUIUtil.GetJewelSpriteName(thisJewelInfo);
            // The UIButton is optional, so its normal sprite is set only when one exists.
            if (itemIcon.GetComponent<UIButton>() != null)
            {
                itemIcon.GetComponent<UIButton>().normalSprite = JewelUIUtil.GetJewelSpriteName(thisJewelInfo);
            }
            itemFrame.spriteName = JewelUIUtil.GetJewelFrameName(thisJewelInfo);
        }

        private void LoadContent()
        {
            num = FensaVel.UI.MMUIHelper.FindDeepChild<UILabel>(this.gameObject, "num");
            itemIcon = this.GetComponent<UISprite>();
            itemFrame = FensaVel.UI.MMUIHelper.FindDeepChild<UISprite>(this.gameObject, "frame");
        }
    }
}
