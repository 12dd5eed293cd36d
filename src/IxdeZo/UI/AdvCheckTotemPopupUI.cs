/*
 * Shows the player's totems without editing them: when the window opens, each serialized
 * TotemItemUI is given the totem at the same index in the current hero's MyTotemInfo.
 */
using System.Collections;
using IxdeZo.Data;
using FensaVel.UI;
using UnityEngine;
using XLua;

namespace IxdeZo.UI
{
    [Hotfix]
    [LuaCallCSharp]
    public class AdvCheckTotemPopupUI : FensaVel.UI.MMUIBaseWindow
    {
        [SerializeField]
        private TotemItemUI[] _totemItems;

        private GameObject _btn_close;

        public override void LoadContent()
        {
            base.LoadContent();
            _btn_close = this.gameObject.FindDeepChild("btn_close").gameObject;
        }

        public override void OnInitialize()
        {
            base.OnInitialize();

            UIEventListener.Get(_btn_close).onClick = Close;
        }

        public override void OnWindowOpen(Hashtable hash, MMUIWindowInfo windowInfoData)
        {
            base.OnWindowOpen(hash, windowInfoData);

            Refresh();
        }

        private void Close(GameObject btn)
        {
            MMUIManager.Instance.CloseWindow("AdvCheckTotemPopup");
        }

        private void Refresh()
        {
            // MyTotemInfo must hold at least as many entries as _totemItems, or indexing past its
            // end throws; any totems beyond the array's length are not shown.
            for (int i = 0; i < _totemItems.Length; i++)
            {
                _totemItems[i].SetTotemInfo(User.Me.CurHero.MyTotemInfo[i]);
            }
        }
    }
}
