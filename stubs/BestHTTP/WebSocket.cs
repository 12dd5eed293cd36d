// Stand-in for BestHTTP's WebSocket: a ClientWebSocket connection whose events are raised on the frame loop.
using System;
using System.IO;
using System.Net.WebSockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine;

namespace BestHTTP.WebSocket
{
    public delegate void OnWebSocketOpenDelegate(WebSocket webSocket);
    public delegate void OnWebSocketMessageDelegate(WebSocket webSocket, string message);
    public delegate void OnWebSocketClosedDelegate(WebSocket webSocket, ushort code, string message);
    public delegate void OnWebSocketErrorDelegate(WebSocket webSocket, Exception ex);

    /// <summary>Connects, receives and sends on background tasks; every event is raised on the game's frame loop (Engine.Post).</summary>
    public class WebSocket
    {
        /// <summary>One connection attempt; events of an attempt that was given up are dropped.</summary>
        private class Connection
        {
            public readonly ClientWebSocket Socket = new ClientWebSocket();
            public Task Sending = Task.CompletedTask;
            public int Ended;
        }

        private readonly Uri _uri;
        private Connection _connection;

        public OnWebSocketOpenDelegate OnOpen;
        public OnWebSocketMessageDelegate OnMessage;
        public OnWebSocketClosedDelegate OnClosed;
        public OnWebSocketErrorDelegate OnError;

        public WebSocket(Uri uri) { _uri = uri; }

        /// <summary>True from OnOpen until OnClosed or OnError.</summary>
        public bool IsOpen { get; private set; }

        /// <summary>Starts connecting; OnOpen follows, or OnError.</summary>
        public void Open()
        {
            if (_connection != null)
            {
                Debug.LogError("WebSocket.Open: already opened");
                return;
            }
            Connect();
        }

        /// <summary>Drops the current connection, if any, without events, and connects anew.</summary>
        public void ForceOpen()
        {
            if (_connection != null) _connection.Socket.Abort();
            IsOpen = false;
            Connect();
        }

        /// <summary>Starts the closing handshake; OnClosed follows. A connection not yet open is dropped.</summary>
        public void Close()
        {
            var connection = _connection;
            if (connection == null) return;
            if (!IsOpen)
            {
                _connection = null;
                connection.Socket.Abort();
                return;
            }
            Queue(connection, () => connection.Socket.CloseOutputAsync(WebSocketCloseStatus.NormalClosure, string.Empty, CancellationToken.None));
        }

        public void Send(string message)
        {
            if (!IsOpen)
            {
                Debug.LogError("WebSocket.Send: the socket is not open, message dropped: " + message);
                return;
            }
            var bytes = Encoding.UTF8.GetBytes(message);
            var connection = _connection;
            Queue(connection, () => connection.Socket.SendAsync(new ArraySegment<byte>(bytes), WebSocketMessageType.Text, true, CancellationToken.None));
        }

        private void Connect()
        {
            var connection = new Connection();
            _connection = connection;
            Task.Run(() => Receive(connection));
        }

        /// <summary>Runs socket writes one after another, as ClientWebSocket allows only one at a time.</summary>
        private void Queue(Connection connection, Func<Task> write)
        {
            lock (connection)
            {
                connection.Sending = connection.Sending.ContinueWith(async previous =>
                {
                    try { await write(); }
                    catch (Exception e) { End(connection, () => { if (OnError != null) OnError(this, e); }); }
                }).Unwrap();
            }
        }

        private async Task Receive(Connection connection)
        {
            try
            {
                await connection.Socket.ConnectAsync(_uri, CancellationToken.None);
                Post(connection, () =>
                {
                    IsOpen = true;
                    if (OnOpen != null) OnOpen(this);
                });
                var buffer = new byte[8192];
                var message = new MemoryStream();
                while (true)
                {
                    var result = await connection.Socket.ReceiveAsync(new ArraySegment<byte>(buffer), CancellationToken.None);
                    if (result.MessageType == WebSocketMessageType.Close)
                    {
                        if (connection.Socket.State == WebSocketState.CloseReceived)
                            await connection.Socket.CloseOutputAsync(WebSocketCloseStatus.NormalClosure, string.Empty, CancellationToken.None);
                        var code = (ushort)(result.CloseStatus ?? WebSocketCloseStatus.Empty);
                        var reason = result.CloseStatusDescription ?? string.Empty;
                        End(connection, () => { if (OnClosed != null) OnClosed(this, code, reason); });
                        return;
                    }
                    message.Write(buffer, 0, result.Count);
                    if (!result.EndOfMessage) continue;
                    // Binary messages are read and then dropped with no event, unlike BestHTTP,
                    // which raises OnBinary with their bytes.
                    if (result.MessageType == WebSocketMessageType.Text)
                    {
                        var text = Encoding.UTF8.GetString(message.GetBuffer(), 0, (int)message.Length);
                        Post(connection, () => { if (OnMessage != null) OnMessage(this, text); });
                    }
                    message.SetLength(0);
                }
            }
            catch (Exception e)
            {
                End(connection, () => { if (OnError != null) OnError(this, e); });
            }
        }

        /// <summary>Ends the connection once: its last event (closed or error) is raised and the socket is no longer open.</summary>
        private void End(Connection connection, Action raise)
        {
            if (Interlocked.Exchange(ref connection.Ended, 1) == 1) return;
            Post(connection, () =>
            {
                _connection = null;
                IsOpen = false;
                raise();
            });
        }

        private void Post(Connection connection, Action action)
        {
            Engine.Post(() => { if (_connection == connection) action(); });
        }
    }
}
