/*
 * Bag grid cell for one piece of equipment. SetEquipItemInfo stores the equipment, and RefreshUI
 * fills the level, icon, frame, new mark and jewel count. A click opens EquipDetailPopup with the
 * equipment and "Bag" as the source window. Child parts are looked up in Awake, and the cell's own
 * UISprite serves as the icon.
 */
using UnityEngine;
using IxdeZo.Data;

namespace IxdeZo.UI
{
    public class EquipItemUI : MonoBehaviour
    {
        UILabel level;
        UISprite equipIcon;
        UISprite equipFrame;
        GameObject isNew;
        JewelPanelHelper jewelPanel;

        EquipInfo thisEquipInfo;

        /// <summary>
        /// List data that wraps one EquipInfo for a loop list cell.
        /// </summary>
        public class BagEquipItemData : FensaVel.UI.LoopItemData
        {
            public EquipInfo EquipData;
            public BagEquipItemData(EquipInfo equipData)
            {
                this.EquipData = equipData;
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
            // A cell clicked before SetEquipItemInfo has no equipment and opens nothing.
            if (thisEquipInfo != null)
            {
                Singleton<FensaVel.UI.MMUIManager>.Instance.OpenWindow("EquipDetailPopup", FensaVel.UI.MMUIHelper.Hash(new object[]
                {
                    "FromWindow","Bag",
                    "EquipInfo",thisEquipInfo,
                }
                    ));
            }
        }
		public void SetEquipItemInfo(EquipInfo equip)
        {
            thisEquipInfo = equip;
            RefreshUI();
        }

        /// <summary>
        /// Layers the cell's widgets above a base depth: the icon at the base, the frame and level
        /// 5 above, the new mark sprite 10 above and its label 11 above. A base of 20 gives 20, 25,
        /// 25, 30 and 31.
        /// </summary>
        public void SetDepth(int baseDepth)
        {
            this.equipIcon.depth = baseDepth;
            this.equipFrame.depth = baseDepth + 5;
            this.level.depth = baseDepth + 5;
            this.isNew.GetComponent<UISprite>().depth = baseDepth + 10;
            // The true argument finds the label even while isNew is inactive.
            this.isNew.GetComponentInChildren<UILabel>(true).depth = baseDepth + 11;
        }
		
        private void RefreshUI()
        {
            level.text = "Lv " + thisEquipInfo.DisplayLevel.ToString();
            equipIcon.spriteName = EquipUIUtil.GetEquipSpriteName(thisEquipInfo);
            // The button's normal sprite is set to the same icon, so that leaving a hover or press
            // state shows this equipment again.
            this.GetComponent<UIButton>().normalSprite = EquipUIUtil.GetEquipSpriteName(thisEquipInfo);
            equipFrame.spriteName = EquipUIUtil.GetEquipFrameSpriteName(thisEquipInfo);
            if (thisEquipInfo.IsNew)
            {
                isNew.SetActive(true);
            }
            else
            {
                isNew.SetActive(false);
            }
            jewelPanel.SetJewels(thisEquipInfo.JewelNum);
        }

        private void LoadContent()
        {
            level = FensaVel.UI.MMUIHelper.FindDeepChild<UILabel>(this.gameObject, "level");
            equipIcon = this.GetComponent<UISprite>();
            equipFrame = FensaVel.UI.MMUIHelper.FindDeepChild<UISprite>(this.gameObject, "frame");
            isNew = FensaVel.UI.MMUIHelper.FindDeepChild(this.gameObject, "isNew").gameObject;
            jewelPanel = FensaVel.UI.MMUIHelper.FindDeepChild<JewelPanelHelper>(this.gameObject, "jewelPanel");
        }
    }
}
