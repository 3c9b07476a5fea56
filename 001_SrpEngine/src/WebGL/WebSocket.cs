/*
 * WebSocketState and CloseStatusCode are backed by ushort. The states run from 0 to 3 in
 * connection order, and the close codes use the standard websocket numbers, with Unknown set
 * outside that range at 65534.
 */
using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using System.Net.WebSockets;
using SrpEngine.Modules;

namespace SrpEngine.WebGL
{
    /// <summary>
    /// WebSocket 状态
    /// </summary>
    public enum WebSocketState : ushort
    {
        /// <summary>
        /// 连接中
        /// </summary>
        Connecting,
        /// <summary>
        /// 已连接
        /// </summary>
        Open,
        /// <summary>
        /// 已关闭中
        /// </summary>
        Closing,
        /// <summary>
        /// 已关闭
        /// </summary>
        Closed,
    }

    /// <summary>
    /// 状态码
    /// </summary>
    public enum CloseStatusCode : ushort
    {
        Unknown = 65534,
        Normal = 1000,
        Away = 1001,
        ProtocolError = 1002,
        UnsupportedData = 1003,
        Undefined = 1004,
        NoStatus = 1005,
        Abnormal = 1006,
        InvalidData = 1007,
        PolicyViolation = 1008,
        TooBig = 1009,
        MandatoryExtension = 1010,
        ServerError = 1011,
        /// <summary>
        /// No members exist for 1012 through 1014, so casting one of those codes gives an unnamed
        /// enum value.
        /// </summary>
        TlsHandshakeFailure = 1015,
    }

    /// <summary>
    /// IWebSocket over System.Net.WebSockets.ClientWebSocket. Received data goes into the
    /// ReceiveBuffer and every event is raised on the main thread through SRPScheduler.PostTask.
    /// Data is sent and received as it is; the framing belongs to the caller.
    /// </summary>
    public class WebSocket : IWebSocket, IDisposable
    {
        private readonly ReceiveBuffer receiveBuffer;
        private ClientWebSocket socket;
        private CancellationTokenSource cancel;
        private Task sendTask = Task.CompletedTask;
        private SRPScheduler scheduler;

        public string Address { get; private set; }
        public WebSocketState ReadyState { get; private set; } = WebSocketState.Closed;

        public event EventHandler<OpenEventArgs> OnOpen;
        public event EventHandler<CloseEventArgs> OnClose;
        public event EventHandler<ErrorEventArgs> OnError;
        public event EventHandler<MessageEventArgs> OnMessage;

        public WebSocket(string address, ReceiveBuffer receiveBuffer)
        {
            Address = address;
            this.receiveBuffer = receiveBuffer;
        }

        public void ConnectAsync()
        {
            if (ReadyState != WebSocketState.Closed)
            {
                return;
            }
            ReadyState = WebSocketState.Connecting;
            scheduler = SRPScheduler.Instance;
            socket = new ClientWebSocket();
            cancel = new CancellationTokenSource();
            _ = Run(socket, cancel.Token);
        }

        private async Task Run(ClientWebSocket ws, CancellationToken token)
        {
            try
            {
                await ws.ConnectAsync(new Uri(Address), token);
                Post(() => { ReadyState = WebSocketState.Open; OnOpen?.Invoke(this, new OpenEventArgs()); });
                var buffer = new byte[64 * 1024];
                var message = new MemoryStream();
                while (true)
                {
                    var result = await ws.ReceiveAsync(new ArraySegment<byte>(buffer), token);
                    if (result.MessageType == WebSocketMessageType.Close)
                    {
                        ushort code = (ushort)(ws.CloseStatus ?? (WebSocketCloseStatus)CloseStatusCode.NoStatus);
                        string reason = ws.CloseStatusDescription;
                        Post(() => RaiseClose(code, reason));
                        return;
                    }
                    message.Write(buffer, 0, result.Count);
                    if (!result.EndOfMessage)
                    {
                        continue;
                    }
                    byte[] data = message.ToArray();
                    message.SetLength(0);
                    Opcode opcode = result.MessageType == WebSocketMessageType.Text ? Opcode.Text : Opcode.Binary;
                    Post(() =>
                    {
                        receiveBuffer.WriteBuffer(data, data.Length);
                        OnMessage?.Invoke(this, new MessageEventArgs(opcode, data));
                    });
                }
            }
            catch (Exception e)
            {
                if (!token.IsCancellationRequested)
                {
                    Post(() => { ReadyState = WebSocketState.Closed; OnError?.Invoke(this, new ErrorEventArgs(e.Message, e)); });
                }
            }
        }

        private void RaiseClose(ushort code, string reason)
        {
            if (ReadyState == WebSocketState.Closed)
            {
                return;
            }
            ReadyState = WebSocketState.Closed;
            OnClose?.Invoke(this, new CloseEventArgs(code, reason));
        }

        private void Post(Action action)
        {
            scheduler.PostTask(action);
        }

        public void CloseAsync()
        {
            if (ReadyState != WebSocketState.Open)
            {
                return;
            }
            ReadyState = WebSocketState.Closing;
            var ws = socket;
            sendTask = sendTask.ContinueWith(_ => ws.CloseOutputAsync(WebSocketCloseStatus.NormalClosure, string.Empty, CancellationToken.None)).Unwrap();
        }

        public void SendAsync(byte[] data)
        {
            if (ReadyState != WebSocketState.Open)
            {
                return;
            }
            var ws = socket;
            sendTask = sendTask.ContinueWith(_ => ws.SendAsync(new ArraySegment<byte>(data), WebSocketMessageType.Binary, true, CancellationToken.None)).Unwrap();
        }

        public void Dispose()
        {
            ReadyState = WebSocketState.Closed;
            cancel?.Cancel();
            socket?.Dispose();
            socket = null;
        }
    }
}
