// Stand-in for BestHTTP (WebSocket, JSON and the type names its vendored files in 002_GPUSkin/src/BestHTTP name): only the members this project calls.
// The WebSocket hands its work to System.Net.WebSockets.ClientWebSocket; its callbacks run on the player loop's thread.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Net.WebSockets;
using System.Text;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine;

namespace BestHTTP
{
    public partial class ConnectionBase { }

    public partial class HTTPRequest
    {
        public HTTPRequest(Uri uri) { Uri = uri; }
        public Uri Uri { get; }
        public HTTPResponse Response { get; internal set; }
    }

    public partial class HTTPResponse
    {
        public int StatusCode { get; internal set; }
        public string Message { get; internal set; }
    }
}

namespace BestHTTP.WebSocket
{
    public delegate void OnWebSocketOpenDelegate(WebSocket webSocket);
    public delegate void OnWebSocketMessageDelegate(WebSocket webSocket, string message);
    public delegate void OnWebSocketErrorDelegate(WebSocket webSocket, Exception ex);
    public delegate void OnWebSocketClosedDelegate(WebSocket webSocket, ushort code, string message);

    public partial class WebSocket
    {
        public OnWebSocketOpenDelegate OnOpen;
        public OnWebSocketMessageDelegate OnMessage;
        public OnWebSocketErrorDelegate OnError;
        public OnWebSocketClosedDelegate OnClosed;

        ClientWebSocket m_ws;
        Task m_send = Task.CompletedTask;

        public WebSocket(Uri uri) { InternalRequest = new HTTPRequest(uri); }
        public HTTPRequest InternalRequest { get; }
        public bool IsOpen => m_ws != null && m_ws.State == WebSocketState.Open;

        public void Open()
        {
            if (m_ws != null) return;
            WebSocketDispatcher.Ensure();
            m_ws = new ClientWebSocket();
            m_ws.Options.CollectHttpResponseDetails = true;
            Task.Run(Run);
        }

        public void Send(string message)
        {
            var ws = m_ws;
            if (ws == null) return;
            var bytes = Encoding.UTF8.GetBytes(message);
            lock (this) m_send = m_send.ContinueWith(_ => ws.SendAsync(bytes, WebSocketMessageType.Text, true, CancellationToken.None)).Unwrap();
        }

        public void Close()
        {
            var ws = m_ws;
            if (ws != null && ws.State == WebSocketState.Open) lock (this) m_send = m_send.ContinueWith(_ => ws.CloseAsync(WebSocketCloseStatus.NormalClosure, "", CancellationToken.None)).Unwrap();
        }

        async Task Run()
        {
            var ws = m_ws;
            try
            {
                await ws.ConnectAsync(InternalRequest.Uri, CancellationToken.None);
                WebSocketDispatcher.Post(() => OnOpen?.Invoke(this));
                var buffer = new byte[8192];
                var text = new List<byte>();
                while (true)
                {
                    var r = await ws.ReceiveAsync(buffer, CancellationToken.None);
                    if (r.MessageType == WebSocketMessageType.Close)
                    {
                        if (ws.State == WebSocketState.CloseReceived) await ws.CloseOutputAsync(WebSocketCloseStatus.NormalClosure, "", CancellationToken.None);
                        ushort code = (ushort)(r.CloseStatus ?? WebSocketCloseStatus.NormalClosure);
                        string desc = r.CloseStatusDescription ?? "";
                        WebSocketDispatcher.Post(() => OnClosed?.Invoke(this, code, desc));
                        return;
                    }
                    text.AddRange(new ArraySegment<byte>(buffer, 0, r.Count));
                    // A binary message raises no callback in this stub, while BestHTTP hands
                    // binary messages to its OnBinary callback.
                    if (!r.EndOfMessage || r.MessageType != WebSocketMessageType.Text) continue;
                    var msg = Encoding.UTF8.GetString(text.ToArray());
                    text.Clear();
                    WebSocketDispatcher.Post(() => OnMessage?.Invoke(this, msg));
                }
            }
            catch (Exception e)
            {
                if (ws.HttpStatusCode != 0) InternalRequest.Response = new HTTPResponse { StatusCode = (int)ws.HttpStatusCode, Message = e.Message };
                WebSocketDispatcher.Post(() => OnError?.Invoke(this, e));
            }
        }
    }

    sealed partial class WebSocketDispatcher : MonoBehaviour
    {
        static readonly ConcurrentQueue<Action> s_queue = new ConcurrentQueue<Action>();
        static WebSocketDispatcher s_host;

        internal static void Ensure()
        {
            if (s_host) return;
            var go = new GameObject("[BestHTTP]");
            DontDestroyOnLoad(go);
            s_host = go.AddComponent<WebSocketDispatcher>();
        }

        internal static void Post(Action a) => s_queue.Enqueue(a);

        void Update()
        {
            while (s_queue.TryDequeue(out var a))
            {
                try { a(); }
                catch (Exception e) { Debug.LogException(e); }
            }
        }
    }
}

namespace BestHTTP.JSON
{
    public static partial class Json
    {
        public static object Decode(string json)
        {
            try
            {
                using var doc = JsonDocument.Parse(json);
                return Convert(doc.RootElement);
            }
            catch (JsonException) { return null; }
        }

        static object Convert(JsonElement e)
        {
            switch (e.ValueKind)
            {
                case JsonValueKind.Object:
                    var d = new Dictionary<string, object>();
                    foreach (var p in e.EnumerateObject()) d[p.Name] = Convert(p.Value);
                    return d;
                case JsonValueKind.Array:
                    var l = new List<object>();
                    foreach (var v in e.EnumerateArray()) l.Add(Convert(v));
                    return l;
                case JsonValueKind.String: return e.GetString();
                case JsonValueKind.Number: return e.GetDouble();
                case JsonValueKind.True: return true;
                case JsonValueKind.False: return false;
                default: return null;
            }
        }
    }
}

namespace BestHTTP.Org.BouncyCastle.Asn1
{
    public abstract partial class Asn1Object { }
}

namespace BestHTTP.Org.BouncyCastle.Crypto
{
    public partial class KeyGenerationParameters { }
    public partial class AsymmetricCipherKeyPair { }
    public partial interface ICipherParameters { }
    public partial interface ISigner { }
}

namespace BestHTTP.Org.BouncyCastle.Math
{
    public partial class BigInteger { }
}
