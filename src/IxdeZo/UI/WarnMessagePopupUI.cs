/*
 * Shows the text under "content" and keeps the Action under "action_confirm" until the button is
 * pressed. LoadContent must find the label and button before OnInitialize wires the click and
 * OnWindowOpen fills them.
 */
using System;
using System.Collections;
using FensaVel.UI;
using UnityEngine;

namespace IxdeZo.UI
{
    /// <summary>
    /// A warning with one button: it shows "content" and runs "action_confirm" when the player
    /// confirms, then closes.
    /// </summary>
    public class WarnMessagePopupUI : MMUIBaseWindow
    {
        private UILabel label_content;

        private GameObject btn_confirm;

        private Action _confirmAction;

        public override void LoadContent()
        {
            label_content = MMUIHelper.FindDeepChild<UILabel>(gameObject, "label_content");
            btn_confirm = MMUIHelper.FindDeepChild(gameObject, "btn_confirm").gameObject;
        }

        public override void OnInitialize()
        {
            base.OnInitialize();
            UIEventListener.Get(btn_confirm).onClick = Confirm;
        }

        public override void OnWindowOpen(Hashtable hash, MMUIWindowInfo windowInfoData)
        {
            base.OnWindowOpen(hash, windowInfoData);
            // The hash must carry "content", or ToString has no object to call on; without a
            // usable "action_confirm" the field is null and the button only closes.
            label_content.text = hash["content"].ToString();
            _confirmAction = hash["action_confirm"] as Action;
        }

        private void Confirm(GameObject btn)
        {
            if (_confirmAction != null)
            {
                _confirmAction();
            }
            // Closing comes after the action, so the action runs while the popup is still open.
            MMUIManager.Instance.CloseWindow("WarnMessagePopup");
        }
    }
}
