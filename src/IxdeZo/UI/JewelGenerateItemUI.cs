/*
 * A single jewel slot widget that shows either a jewel's sprite and frame or an empty placeholder.
 * Awake finds the child objects, and SetThisJewel stores a jewel and redraws the slot at once.
 * Passing null shows the placeholder.
 */
namespace IxdeZo.UI
{
    using Data;
    using FensaVel.UI;
    using UnityEngine;

    public class JewelGenerateItemUI : MonoBehaviour
    {
        private JewelBaseInfo thisJewelInfo;
        private GameObject jewel;
        private UISprite frame;
        private GameObject emptyJewel;

        private void Awake()
        {
            this.LoadContent();
        }

        private void LoadContent()
        {
            this.jewel = MMUIHelper.FindDeepChild(base.gameObject, "jewel").gameObject;
            this.frame = MMUIHelper.FindDeepChild<UISprite>(base.gameObject, "frame");
            // The placeholder child is named "emptyGenius" in the prefab.
            this.emptyJewel = MMUIHelper.FindDeepChild(base.gameObject, "emptyGenius").gameObject;
        }

        public void RefreshUI()
        {
            // With no jewel stored, only the placeholder is visible.
            if (this.thisJewelInfo == null)
            {
                this.jewel.gameObject.SetActive(false);
                this.emptyJewel.gameObject.SetActive(true);
            }
            else
            {
                this.jewel.gameObject.SetActive(true);
                this.jewel.GetComponent<UISprite>().spriteName = JewelUIUtil.GetJewelSpriteName(this.thisJewelInfo);
                // The frame sprite changes only here, so an empty slot keeps the frame sprite it
                // last had.
                this.frame.spriteName = JewelUIUtil.GetJewelFrameName(this.thisJewelInfo);
                this.emptyJewel.gameObject.SetActive(false);
            }
        }

        public void SetThisJewel(JewelBaseInfo jewel1)
        {
            this.thisJewelInfo = jewel1;
            this.RefreshUI();
        }
    }
}
