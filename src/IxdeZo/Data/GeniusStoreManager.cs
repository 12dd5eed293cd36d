using LitJson;
using UnityEngine;

namespace IxdeZo.Data
{
    /// <summary>
    /// The stores' draws. A draw first shakes hands with the server ("shakeHand"): the draw's
    /// handler runs when the server answers, so no draw is paid while the server cannot be
    /// reached; a tap while one handshake waits is ignored.
    /// </summary>
    public class GeniusStoreManager : Singleton<GeniusStoreManager>
    {
        public delegate void DrawingHandler(GameObject btn);

        private DrawingHandler pendingHandler;

        private GameObject pendingButton;

        [SingletonData("InitEventListener")]
        public override void InitEventListener()
        {
            MonoSingleton<ServerManager>.Instance.OnServerMessageEvent += OnServerMessage;
        }

        public void ShakeHand(DrawingHandler handler, GameObject btn)
        {
            if (pendingHandler != null)
            {
                return;
            }
            pendingHandler = handler;
            pendingButton = btn;
            JsonData jsonData = new JsonData();
            jsonData["HeroUUID"] = User.Me.CurHero.HeroUUID;
            MonoSingleton<ServerManager>.Instance.Send("shakeHand", jsonData, "shakeHand");
        }

        private void OnServerMessage(string eventName, JsonData data)
        {
            if (eventName != "shakeHand" || pendingHandler == null)
            {
                return;
            }
            DrawingHandler handler = pendingHandler;
            pendingHandler = null;
            handler(pendingButton);
        }
    }
}
