using System.Collections;
using FensaVel.UI;
using IxdeZo.Data;
using UnityEngine;

namespace IxdeZo.UI
{
    /// <summary>
    /// The detail of a piece of equipment ("EquipInfo"): the piece, and beside it the piece worn in
    /// its position. "FromWindow" "Bag" lets the piece be worn; an offer of the smithy ("Store") is
    /// only shown. The worn piece can be taken off; its jewels and the position's refining
    /// (RefinePopup) are reached from here.
    /// </summary>
    public class EquipDetailPopupUI : MMUIBaseWindow
    {
        private ChangeEquipItemUI thisEquip;
        private ChangeEquipItemUI curEquip;
        private GameObject btn_close;
        private GameObject btn_jewel;
        private GameObject btn_refine;
        private string fromWindow;
        private EquipInfo equipInfo;

        public override void LoadContent()
        {
            thisEquip = MMUIHelper.FindDeepChild<ChangeEquipItemUI>(gameObject, "thisEquip");
            curEquip = MMUIHelper.FindDeepChild<ChangeEquipItemUI>(gameObject, "curEquip");
            btn_close = MMUIHelper.FindDeepChild(gameObject, "btn_close").gameObject;
            btn_jewel = MMUIHelper.FindDeepChild(gameObject, "btn_jewel").gameObject;
            btn_refine = MMUIHelper.FindDeepChild(gameObject, "btn_refine").gameObject;
        }

        public override void OnInitialize()
        {
            base.OnInitialize();
            UIEventListener.Get(btn_close).onClick = go => MMUIManager.Instance.CloseWindow("EquipDetailPopup");
            UIEventListener.Get(btn_jewel).onClick = go => MMUIManager.Instance.OpenWindow("JewelEquipDetailPopup", MMUIHelper.Hash("EquipPos", equipInfo.EquipPosition));
            UIEventListener.Get(btn_refine).onClick = go => MMUIManager.Instance.OpenWindow("RefinePopup", MMUIHelper.Hash("EquipInfo", equipInfo));
            MessageManager.Instance.AddListener(EventHandler, "Data");
        }

        public override void OnWindowOpen(Hashtable hash, MMUIWindowInfo windowInfoData)
        {
            base.OnWindowOpen(hash, windowInfoData);
            fromWindow = hash["FromWindow"] as string;
            equipInfo = hash["EquipInfo"] as EquipInfo;
            Refresh();
        }

        private void EventHandler(string key, Hashtable hash)
        {
            if (gameObject.activeSelf && key == "ChangeEquip")
            {
                Refresh();
            }
        }

        private void Refresh()
        {
            thisEquip.SetEquipToChange(equipInfo);
            MMUIHelper.FindDeepChild(thisEquip.gameObject, "btn_loadOrUnload").gameObject.SetActive(fromWindow == "Bag");
            EquipInfo worn = User.Me.CurHero.EquipedList[equipInfo.EquipPosition];
            curEquip.gameObject.SetActive(worn != null && worn != equipInfo);
            if (worn != null && worn != equipInfo)
            {
                curEquip.SetEquipToChange(worn);
            }
            btn_jewel.SetActive(worn != null);
        }
    }
}
