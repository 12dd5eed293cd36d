using System.Collections;
using System.Collections.Generic;
using FensaVel.UI;

namespace IxdeZo.UI
{
    /// <summary>
    /// Shows the short messages of its "MessageList", one a line, and closes by itself after a
    /// few seconds. A new message while it is open replaces the shown ones and starts the time again.
    /// </summary>
    public class ShortPopUpWindowUI : MMUIBaseWindow
    {
        private const float ShowSeconds = 2.5f;

        private UILabel label_message;

        public override void LoadContent()
        {
            label_message = MMUIHelper.FindDeepChild<UILabel>(gameObject, "label_message");
        }

        public override void OnWindowOpen(Hashtable hash, MMUIWindowInfo windowInfoData)
        {
            base.OnWindowOpen(hash, windowInfoData);
            label_message.text = string.Join("\n", (List<string>)hash["MessageList"]);
            CancelInvoke("Close");
            Invoke("Close", ShowSeconds);
        }

        private void Close()
        {
            MMUIManager.Instance.CloseWindow("ShortPopUpWindow");
        }
    }
}
