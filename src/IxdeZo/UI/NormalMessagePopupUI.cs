/*
 * Each time it opens, the popup takes its text and callbacks from the open hash, and it runs the
 * matching callback before closing. Both buttons close the popup whether or not a callback was
 * given.
 */
using System;
using System.Collections;
using FensaVel.UI;
using UnityEngine;

namespace IxdeZo.UI
{
    /// <summary>
    /// A question with yes and no: it shows "content"; yes runs "action_yes" and closes, no runs
    /// "action_no" (when given) and closes.
    /// </summary>
    public class NormalMessagePopupUI : MMUIBaseWindow
    {
        private UILabel label_content;

        private GameObject btn_yes;

        private GameObject btn_no;

        private Action _yesAction;

        private Action _noAction;

        public override void LoadContent()
        {
            label_content = MMUIHelper.FindDeepChild<UILabel>(gameObject, "label_content");
            btn_yes = MMUIHelper.FindDeepChild(gameObject, "btn_yes").gameObject;
            btn_no = MMUIHelper.FindDeepChild(gameObject, "btn_no").gameObject;
        }

        public override void OnInitialize()
        {
            base.OnInitialize();
            UIEventListener.Get(btn_yes).onClick = Yes;
            UIEventListener.Get(btn_no).onClick = No;
        }

        public override void OnWindowOpen(Hashtable hash, MMUIWindowInfo windowInfoData)
        {
            base.OnWindowOpen(hash, windowInfoData);
            // The hash must hold "content"; a missing key yields null, and ToString then throws.
            label_content.text = hash["content"].ToString();
            // The as cast leaves an action null when the key is missing or holds another type, and
            // the buttons skip null actions.
            _yesAction = hash["action_yes"] as Action;
            _noAction = hash["action_no"] as Action;
        }

        private void Yes(GameObject btn)
        {
            if (_yesAction != null)
            {
                // The action runs while the popup is still open; closing follows.
                _yesAction();
            }
            Close(btn);
        }

        private void No(GameObject btn)
        {
            if (_noAction != null)
            {
                _noAction();
            }
            Close(btn);
        }

        private void Close(GameObject btn)
        {
            MMUIManager.Instance.CloseWindow("NormalMessagePopup");
        }
    }
}
