using UnityEngine;

namespace IxdeZo.UI
{
    /// <summary>
    /// The waiting object that covers the screen while a reply is awaited. A reply that does not
    /// come in time starts ServerManager's reconnection. While ServerManager reconnects, the
    /// connection is opened again at each interval, and each attempt that has not got through by
    /// the next interval counts as a failed one.
    /// </summary>
    public class WaitingController : MonoBehaviour
    {
        private const float ReplyTimeout = 10f;

        private const float ReconnectInterval = 3f;

        private float _waited;

        private bool _hasTried;

        public void Reset()
        {
            _waited = 0f;
        }

        public void ContinueWaiting()
        {
            _waited = 0f;
        }

        private void OnDisable()
        {
            _hasTried = false;
        }

        private void Update()
        {
            _waited += Time.unscaledDeltaTime;
            var server = MonoSingleton<ServerManager>.Instance;
            if (!server.IsReconnecting)
            {
                if (_waited >= ReplyTimeout)
                {
                    server.Reconnect();
                }
                return;
            }
            if (_waited < ReconnectInterval || server.EDWebSocket.IsOpen)
            {
                return;
            }
            _waited = 0f;
            if (_hasTried)
            {
                server.OnReconnectFail();
                if (!gameObject.activeSelf)
                {
                    return;
                }
            }
            _hasTried = true;
            server.OutReconnect();
        }
    }
}
