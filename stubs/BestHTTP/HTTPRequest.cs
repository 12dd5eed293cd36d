// Stand-in for BestHTTP's HTTPRequest: an HTTP request sent with HttpClient, its Callback run on the frame loop.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine;

namespace BestHTTP
{
    public enum HTTPMethods { Get, Post }

    /// <summary>Called with the request and its response; the response is null when the request failed or timed out.</summary>
    public delegate void OnRequestFinishedDelegate(HTTPRequest originalRequest, HTTPResponse response);

    /// <summary>Sent on a background task; the Callback runs on the game's frame loop (Engine.Post) when the reply arrives.</summary>
    public class HTTPRequest
    {
        private readonly Uri _uri;
        private readonly List<KeyValuePair<string, string>> _fields = new List<KeyValuePair<string, string>>();

        public HTTPRequest(Uri uri) { _uri = uri; }

        public HTTPMethods MethodType { get; set; } = HTTPMethods.Get;

        /// <summary>The time that the whole request may take.</summary>
        public TimeSpan Timeout { get; set; } = TimeSpan.FromSeconds(60);

        /// <summary>The time that connecting to the server may take.</summary>
        public TimeSpan ConnectTimeout { get; set; } = TimeSpan.FromSeconds(20);

        /// <summary>Read when the reply arrives, so it may be set after Send.</summary>
        public OnRequestFinishedDelegate Callback { get; set; }

        /// <summary>Adds a form field; the fields are sent url-encoded as the body.</summary>
        public void AddField(string fieldName, string value)
        {
            _fields.Add(new KeyValuePair<string, string>(fieldName, value));
        }

        public HTTPRequest Send()
        {
            var message = new HttpRequestMessage(new HttpMethod(MethodType.ToString().ToUpperInvariant()), _uri);
            if (_fields.Count > 0) message.Content = new FormUrlEncodedContent(_fields);
            var handler = new SocketsHttpHandler { ConnectTimeout = ConnectTimeout };
            var timeout = Timeout;
            Task.Run(async () =>
            {
                HTTPResponse response = null;
                try
                {
                    using (var client = new HttpClient(handler) { Timeout = timeout })
                    using (var reply = await client.SendAsync(message, CancellationToken.None))
                    {
                        response = new HTTPResponse((int)reply.StatusCode, await reply.Content.ReadAsStringAsync());
                    }
                }
                catch (Exception e)
                {
                    Debug.LogError("HTTPRequest " + _uri + " failed: " + e.Message);
                }
                Engine.Post(() => { if (Callback != null) Callback(this, response); });
            });
            return this;
        }
    }
}
