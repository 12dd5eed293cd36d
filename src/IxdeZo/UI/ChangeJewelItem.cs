using FensaVel.UI;
using IxdeZo.Data;
using UnityEngine;

namespace IxdeZo.UI
{
    /// <summary>
    /// One jewel row of ChooseJewelPopup. As the popup's "curJewel" it shows the jewel in the chosen
    /// socket, and a tap takes it off; as a row of the list it shows a bag jewel, and a tap puts it
    /// into the socket.
    /// </summary>
    public class ChangeJewelItem : MonoBehaviour
    {
        public class ChangeJewelItemData : LoopItemData
        {
            public JewelBaseInfo JewelData;

            public ChangeJewelItemData(JewelBaseInfo jewelData)
            {
                JewelData = jewelData;
            }
        }

        private JewelItemHelper jewelHelper;
        private UILabel label_des;
        private GameObject btn_change;

        private void Awake()
        {
            jewelHelper = GetComponent<JewelItemHelper>();
            label_des = MMUIHelper.FindDeepChild<UILabel>(gameObject, "label_des");
            btn_change = MMUIHelper.FindDeepChild(gameObject, "btn_change").gameObject;
        }

        /// <summary>
        /// Shows the jewel in the socket posId of pos; the button takes it off.
        /// </summary>
        public void SetGeniusInfo(EquipPos pos, int posId)
        {
            JewelBaseInfo jewel = Singleton<JewelManager>.Instance.EquipJewelDic[pos][posId];
            Show(jewel, pos, posId);
            btn_change.SetActive(jewel != null);
            UIEventListener.Get(btn_change).onClick = go => Singleton<JewelManager>.Instance.UnEquipJewel(pos, posId);
        }

        /// <summary>
        /// Shows a bag jewel; the button puts it into the socket posId of pos.
        /// </summary>
        public void SetGeniusInfo(JewelBaseInfo jewel, EquipPos pos, int posId)
        {
            Show(jewel, pos, posId);
            btn_change.SetActive(true);
            UIEventListener.Get(btn_change).onClick = go => Singleton<JewelManager>.Instance.EquipJewel(jewel, pos, posId);
        }

        private void Show(JewelBaseInfo jewel, EquipPos pos, int posId)
        {
            jewelHelper.SetThisJewel(jewel, pos, posId);
            label_des.text = jewel == null ? string.Empty : jewel.LocalDes;
        }
    }
}
