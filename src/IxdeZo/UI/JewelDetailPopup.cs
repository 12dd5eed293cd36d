/*
 * Shows one jewel's icon, frame, name and description, together with an action button whose
 * behavior depends on the "Type" entry in the open hash. With "Generate", the owned count stays
 * visible and the button opens JewelGeneratePopup. With any other type, or none, the count is
 * hidden and the button unloads every jewel of that kind through JewelManager. Both actions close
 * this popup afterwards.
 */
namespace IxdeZo.UI
{
    using Data;
    using FensaVel.UI;
    using System;
    using System.Collections;
    using UnityEngine;

    public class JewelDetailPopup : MMUIBaseWindow
    {
        private GameObject btn_close;
        private GameObject btn_jewel;
        private UISprite frame;
        private UILabel jewel_label;
        private UISprite jewelIcon;
        private GameObject jewelNum;
        private UILabel jewelName;
        private UILabel label_des;
        private UILabel label_num;
        /// <summary>
        /// Keeps the previous value when a later open omits "Type".
        /// </summary>
        private string thisPageType;
        private JewelBaseInfo thisJewelInfo;

        public void ClosePage(GameObject btn)
        {
            Singleton<MMUIManager>.Instance.CloseWindow("JewelDetailPopup");
        }

        public override void LoadContent()
        {
            this.btn_close = MMUIHelper.FindDeepChild(base.gameObject, "btn_close").gameObject;
            this.jewelIcon = MMUIHelper.FindDeepChild<UISprite>(base.gameObject, "jewelIcon");
            this.label_des = MMUIHelper.FindDeepChild<UILabel>(base.gameObject, "label_des");
            this.jewelNum = MMUIHelper.FindDeepChild(base.gameObject, "jewelNum").gameObject;
            this.frame = MMUIHelper.FindDeepChild<UISprite>(base.gameObject, "frame");
            this.jewelName = MMUIHelper.FindDeepChild<UILabel>(base.gameObject, "jewelName");
            // The count label and the button label are searched only inside their own parent
            // objects, so duplicate names elsewhere do not match.
            this.label_num = MMUIHelper.FindDeepChild<UILabel>(this.jewelNum, "label_num");
            this.btn_jewel = MMUIHelper.FindDeepChild(base.gameObject, "btn_jewel").gameObject;
            this.jewel_label = MMUIHelper.FindDeepChild<UILabel>(this.btn_jewel, "label_jewel");
        }

        public override void OnInitialize()
        {
            base.OnInitialize();
            UIEventListener.Get(this.btn_close).onClick = new UIEventListener.VoidDelegate(this.ClosePage);
        }

        public override void OnWindowOpen(Hashtable hash, MMUIWindowInfo windowInfoData)
        {
            base.OnWindowOpen(hash, windowInfoData);
            if (hash.Contains("Type"))
            {
                this.thisPageType = hash["Type"].ToString();
            }
            if (hash.Contains("JewelInfo"))
            {
                this.thisJewelInfo = hash["JewelInfo"] as JewelBaseInfo;
            }
            // Uses the jewel info from this open, or from an earlier one if "JewelInfo" was not
            // passed.
            this.jewelIcon.spriteName = JewelUIUtil.GetJewelSpriteName(this.thisJewelInfo);
            this.frame.spriteName = JewelUIUtil.GetJewelFrameName(this.thisJewelInfo);
            this.label_des.text = this.thisJewelInfo.LocalDes;
            this.jewelName.text = this.thisJewelInfo.LocalName;
            // The owned count is read from JewelsBag by jewel id on every open, even when the
            // "jewelNum" group is hidden.
            this.label_num.text = Singleton<JewelManager>.Instance.JewelsBag[this.thisJewelInfo.Id].ToString();
            if (this.thisPageType == "Generate")
            {
                this.jewel_label.text = LocalizationHelper.FormatString("LOCAL_TEXT_CS_196");
                this.jewelNum.SetActive(true);
                // onClick is assigned with "=", so each open replaces the previous handler and
                // only the current type's action fires.
                UIEventListener.Get(this.btn_jewel).onClick = delegate (GameObject go) {
                    Singleton<MMUIManager>.Instance.OpenWindow("JewelGeneratePopup");
                    // The generate window is opened before this one closes.
                    this.ClosePage(this.btn_jewel);
                };
            }
            else
            {
                this.jewelNum.SetActive(false);
                this.jewel_label.text = LocalizationHelper.FormatString("LOCAL_TEXT_CS_197");
                UIEventListener.Get(this.btn_jewel).onClick = delegate (GameObject go) {
                    // Removes this jewel kind from equipment through JewelManager, which then
                    // sends the "UnloadOneKindJewel" message that other jewel windows refresh on.
                    Singleton<JewelManager>.Instance.UnloadOneKindJewel(this.thisJewelInfo.Id);
                    this.ClosePage(this.btn_jewel);
                };
            }
        }
    }
}
