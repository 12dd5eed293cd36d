using FensaVel.UI;

namespace IxdeZo.UI
{
    /// <summary>
    /// Offers to share the game on the social network. The share goes to the platform SDK, whose
    /// answer (SYMERIABrige.ShareResult) gives the share's reward and hides the hub's share button.
    /// </summary>
    public class SharePopup : MMUIBaseWindow
    {
        private UnityEngine.GameObject btn_share;
        private UnityEngine.GameObject btn_close;

        public override void LoadContent()
        {
            btn_share = MMUIHelper.FindDeepChild(gameObject, "btn_share").gameObject;
            btn_close = MMUIHelper.FindDeepChild(gameObject, "btn_close").gameObject;
        }

        public override void OnInitialize()
        {
            base.OnInitialize();
            UIEventListener.Get(btn_share).onClick = delegate
            {
                SYMERIABrige.ShareToFacebook();
                MMUIManager.Instance.CloseWindow("SharePopup");
            };
            UIEventListener.Get(btn_close).onClick = delegate { MMUIManager.Instance.CloseWindow("SharePopup"); };
        }
    }
}
