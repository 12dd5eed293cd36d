/*
 * Drives one gem socket widget. It caches its child parts on Awake and shows either the gem's
 * sprite, frame and name, or an empty socket when no gem is set. Both states open the gem chooser
 * window with the socket's equip position and slot id.
 */
using UnityEngine;
using IxdeZo.Data;
using FensaVel.UI;

namespace IxdeZo.UI
{
    public class JewelItemHelper : MonoBehaviour
    {
        GameObject jewel;
        UISprite frame;
        UILabel label_name;
        GameObject emptyJewel;
        IxdeZo.Data.JewelBaseInfo thisJewelInfo;

        void Awake()
        {
            // Children are found on Awake, so SetThisJewel and RefreshUI rely on Awake having
            // already run.
            LoadContent();
        }

        private void LoadContent()
        {
            jewel = MMUIHelper.FindDeepChild(this.gameObject, "jewel").gameObject;
            frame = MMUIHelper.FindDeepChild<UISprite>(this.gameObject, "frame");
            label_name = MMUIHelper.FindDeepChild<UILabel>(this.gameObject, "label_name");
            emptyJewel = MMUIHelper.FindDeepChild(this.gameObject, "emptyJewel").gameObject;
        }

        /// <summary>
        /// Stores the gem and rebinds both click handlers, then redraws. Pass null to show an empty
        /// socket.
        /// </summary>
        public void SetThisJewel(IxdeZo.Data.JewelBaseInfo jewel1, EquipPos pos, int posId)
        {
            thisJewelInfo = jewel1;
            EquipPos tempPos = pos;
            int tempPosId = posId;
            UIEventListener.Get(jewel).onClick = delegate (GameObject go)
            {
                // The handler reads the thisJewelInfo field at click time, so it always sends the
                // gem from the latest SetThisJewel call. The position and id are copied into
                // locals when the handler is bound.
                MMUIManager.Instance.OpenWindow("ChooseJewelPopup", MMUIHelper.Hash("Jewel", thisJewelInfo, "EquipPos",tempPos,"PosId",tempPosId));
            };
            UIEventListener.Get(emptyJewel).onClick = delegate (GameObject go)
            {
                MMUIManager.Instance.OpenWindow("ChooseJewelPopup", MMUIHelper.Hash("Jewel", thisJewelInfo, "EquipPos", tempPos, "PosId", tempPosId));
            };
            RefreshUI();
        }

        public void RefreshUI()
        {
            if (thisJewelInfo == null)
            {
                jewel.gameObject.SetActive(false);
                emptyJewel.gameObject.SetActive(true);
            }
            else
            {
                jewel.gameObject.SetActive(true);
                // The same name is used for the sprite and for the button's normal sprite, so the
                // button does not swap the image back on hover or release.
                jewel.GetComponent<UISprite>().spriteName = JewelUIUtil.GetJewelSpriteName(thisJewelInfo);
                jewel.GetComponent<UIButton>().normalSprite = JewelUIUtil.GetJewelSpriteName(thisJewelInfo);
                frame.spriteName = JewelUIUtil.GetJewelFrameName(thisJewelInfo);
                label_name.text = thisJewelInfo.LocalName;
                emptyJewel.gameObject.SetActive(false);
            }
        }
    }
}
