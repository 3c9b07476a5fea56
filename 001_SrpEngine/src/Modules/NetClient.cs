/*
 * Frames outgoing byte arrays with a 4-byte little-endian length and sends them over a TCP socket,
 * and splits the incoming byte stream back into message bodies that are dispatched a limited
 * number per frame. SendMsg appends to batched WriteMessageGroups in writeQueue. Flush takes the
 * front group, and SendCallback chains BeginSend calls through its messages, then posts a task
 * that frees the group and flushes the next one; the writing flag keeps only one such chain
 * running. On the receive side, StartReceive posts a read into readBuffer, and ReceiveCallback
 * defers ProcessReadBuffer through SRPScheduler, which moves complete frames into readMessage
 * before posting the next read. Update is registered as a frame listener in the constructor; it
 * pops queued bodies into messageBuffer and hands them to ExecuteReceiveEvent, throttled by a
 * per-frame budget and per-id limits. Connect must create the socket before any send, receive or
 * timeout property is used.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using SrpEngine.WebGL;
using UnityEngine;

namespace SrpEngine.Modules
{
    public class NetClient : BaseNetClient
    {
        /// <summary>
        /// Size of one receive: the socket's ReceiveBufferSize at Connect and the byte count each
        /// BeginReceive asks for; readBuffer is allocated at twice this size.
        /// </summary>
        private int ReadLength = 1024*1024; // 1M
        private Socket socket;
        private NetBuffer readBuffer;
        /// <summary>
        /// Holds the body being dispatched. Update grows it to the largest length seen and never
        /// shrinks it, and each PopBuffer overwrites it, so receive handlers must read only the
        /// given length and copy any bytes they keep past the call.
        /// </summary>
        private byte[] messageBuffer = new byte[16384];
        /// <summary>
        /// Pending send batches in order. Flush removes the group it sends from this list, so
        /// appending to the last entry never touches bytes already in flight.
        /// </summary>
        List<WriteMessageGroup> writeQueue = new List<WriteMessageGroup>();

        /// <summary>
        /// Socket timeouts apply only to synchronous calls, and every receive here uses
        /// BeginReceive, so this value does not bound them.
        /// </summary>
        public int ReceiveTimeout
        {
            get { return socket.ReceiveTimeout; }
            set { socket.ReceiveTimeout = value; }
        }

        /// <summary>
        /// Bounds the synchronous Send that Disconnect uses to drain the queue; the BeginSend calls
        /// in Flush and SendCallback are not limited by it.
        /// </summary>
        public int SendTimeout
        {
            get { return socket.SendTimeout; }
            set { socket.SendTimeout = value; }
        }
        
        /// <summary>
        /// Caps how many messages SendMsg puts into one WriteMessageGroup; when the last group is
        /// full, SendMsg starts a new one.
        /// </summary>
        public int sendMsgCountPerFrame = 10; // 每帧发送的数据包数量
        ReadMessage readMessage = new ReadMessage(); // 每帧接收的数据包信息
        /// <summary>
        /// Update processes one fifth of the queued bodies per frame, raised to at least this many,
        /// or to all of them when fewer are queued.
        /// </summary>
        public int minReadMsgCountPerFrame = 10;     // 最小读取消息个数
        /// <summary>
        /// Upper bound on the one-fifth share per frame; a backlog above ten times this value also
        /// raises OnReadCountWarningEvent.
        /// </summary>
        public int maxReadMsgCountPerFrame = 200; // 每帧读取的最大消息个数
        // 服务端的消息队列前2字节即为消息号
        byte[] msgIdBuffer = new byte[2];
        /// <summary>
        /// True from the moment Flush starts a BeginSend chain until a Flush finds writeQueue
        /// empty; SendMsg only calls Flush when it is false, so at most one group is being sent at
        /// a time.
        /// </summary>
        private bool writing;

        private int msgCount;
        private Dictionary<int, int> msgMaxCountDic = new();  // 消息号为key 消息需要达到的最大个数
        private Dictionary<int, int> msgCountDic = new();    // 消息号为key 当前消息号对应的数量

        /// <summary>
        /// Token returned by AddFrameListener; Clear uses it to unsubscribe Update.
        /// </summary>
        private LinkedListNode<Action> handle;
        public Action<int> OnWriteCountWarningEvent;
        public Action<int> OnReadCountWarningEvent;

        public NetClient()
        {
            readBuffer = new NetBuffer(2 * ReadLength);
            // Update runs once per frame from here on, and this is the only place it is
            // registered.
            handle = SRPScheduler.Instance.AddFrameListener(Update);
        }

        /// <summary>
        /// Replaces readBuffer, dropping any bytes not yet parsed into frames. The socket's
        /// ReceiveBufferSize keeps the value it had at Connect, because it is set only there.
        /// </summary>
        public void SetReadLength(int length)
        {
            ReadLength = length;
            readBuffer = new NetBuffer(2 * ReadLength);
        }

        /// <summary>
        /// Drops the limits and warning handlers and unsubscribes Update, but leaves the socket
        /// open; after this, queued bodies are dispatched only when SetStopProcess(false) calls
        /// Update directly.
        /// </summary>
        public override void Clear()
        {
            base.Clear();
            msgMaxCountDic.Clear();
            msgCountDic.Clear();
            OnWriteCountWarningEvent = null;
            OnReadCountWarningEvent = null;
            if (handle != null)
            {
                SRPScheduler.Instance.RemoveFrameListener(handle);
                handle = null;
            }
        }

        private string address;

        public override void Connect(string host, int port, bool isWss, BaseNetClient.ConnectDelegate completeDelegate = null)
        {
            base.Connect(host, port, isWss, completeDelegate);
            var prefix = isWss ? "wss" : "ws";
            address = $"{prefix}://{host}:{port}";
            Debug.LogError($"[Socket] Connect: {host} {port}, {isWss}");
            // An existing socket means an earlier Connect already ran, so this attempt is reported
            // as failed instead of opening a second socket.
            if (this.socket != null)
            {
                ExecuteConnectEvent(false);
                return;
            }

            // Resolution runs asynchronously, and each failure path inside posts
            // ExecuteConnectEvent(false) through SRPScheduler instead of calling it from the DNS
            // callback.
            Dns.BeginGetHostAddresses(host, (result) =>
            {
                IPAddress[] ips;
                try
                {
                    ips = Dns.EndGetHostAddresses(result);
                }
                catch (Exception e)
                {
                    Debug.LogError($"[NetClient]Connect failed: {e.Message}");
                    SRPScheduler.Instance.PostTask(() => ExecuteConnectEvent(false));
                    return;
                }

                if (ips.Length == 0)
                {
                    Debug.LogError("[NetClient]Connect failed: can not resolve DNS.");
                    SRPScheduler.Instance.PostTask(() => ExecuteConnectEvent(false));
                    return;
                }

                try
                {
                    // Only the first resolved address is tried, and the socket's address family
                    // follows it, so an IPv6 result gives an IPv6 socket.
                    IPAddress ip = ips[0];
                    this.socket = new Socket(ip.AddressFamily, SocketType.Stream, ProtocolType.Tcp);
                    this.socket.ReceiveBufferSize = ReadLength;
                    if (WebGLSocketProfile.isOpen)
                    {
                        WebGLSocketProfile.OnReqConnect(address);
                    }

                    // completeDelegate travels as the async state, and ConnectCallback reads it
                    // back from ar.AsyncState.
                    this.socket.BeginConnect(ip, port, ConnectCallback, completeDelegate);
                }
                catch (Exception e)
                {
                    Debug.LogError($"[NetClient]Connect failed: {e.Message}");
                    SRPScheduler.Instance.PostTask(() => ExecuteConnectEvent(false));
                }
            }, null);
        }

        public override void Disconnect()
        {
            base.Disconnect();
            try
            {
                // Only a connected socket is drained and shut down; otherwise the method ends with
                // no close and no disconnect event.
                if (socket.Connected)
                {
                    //先发送完所有数据
                    if (writeQueue.Count > 0)
                    {
                        // Gathers every unsent message of the queued groups into one list. Each
                        // segment starts at 0 because groups still in writeQueue have had nothing
                        // sent; the group in flight has already left the queue and is not
                        // included.
                        List<ArraySegment<byte>> data = new List<ArraySegment<byte>>();
                        foreach (var group in writeQueue)
                        {
                            int l = group.TotalMessageCount;
                            for (int i = 0; i < l; i++)
                            {
                                if (group.Payload <= 0)
                                {
                                    break;
                                }

                                var m = group.GetWriteMessage();
                                group.Pop();
                                ArraySegment<byte> d = new ArraySegment<byte>(m.Buffer, 0, m.BufferLength);
                                data.Add(d);
                            }
                        }

                        writeQueue.Clear();

                        // Blocking send of the whole list, bounded by SendTimeout; it comes before
                        // Shutdown so the peer receives the queued data first.
                        socket.Send(data, SocketFlags.None); // 直接发送
                    }

                    if (WebGLSocketProfile.isOpen)
                    {
                        WebGLSocketProfile.OnReqCloseSocket(address, "DisConnect");
                    }

                    socket.Shutdown(SocketShutdown.Both);
                    socket.Close();

                    ExecuteDisconnectEvent();
                }
            }
            catch (Exception e)
            {
                // Any failure, including a null socket before Connect, is logged and swallowed,
                // and no disconnect event is raised on this path.
                Debug.LogError($"[NetClient]Socket disconnect: {e.Message}");
            }
        }

        /// <summary>
        /// The 12-byte value is three little-endian uints: on/off, idle time, then probe interval.
        /// The time and interval units are set by the platform's keep-alive IO control.
        /// </summary>
        public void SetKeepAlive(uint onOff, uint keepAliveTime, uint keepAliveInterval)
        {
            byte[] inOptionValues = new byte[12];
            BitConverter.GetBytes(onOff).CopyTo(inOptionValues, 0);
            BitConverter.GetBytes(keepAliveTime).CopyTo(inOptionValues, 4);
            BitConverter.GetBytes(keepAliveInterval).CopyTo(inOptionValues, 8);
            socket.IOControl(IOControlCode.KeepAliveValues, inOptionValues, null);
        }

        // 消息队列中包含消息体 合并外部是否添加了消息数量
        public override void SendMsg(byte[] data)
        {
            base.SendMsg(data);
            // Sending on a dropped socket closes it and raises the disconnect event; the data is
            // discarded, not queued.
            if (!socket.Connected)
            {
                if (WebGLSocketProfile.isOpen)
                {
                    WebGLSocketProfile.OnReqCloseSocket(address, "Socket Is Not Connect");
                }

                socket.Close();
                ExecuteDisconnectEvent();
                return;
            }

            WriteMessageGroup group;
            if (writeQueue.Count > 0)
            {
                // The last queued group is taken off and then put back. Either it receives the new
                // message, or, when full, it stays in place and a fresh group follows it.
                group = writeQueue[writeQueue.Count - 1];
                writeQueue.RemoveAt(writeQueue.Count - 1);
                if (group.TotalMessageCount >= sendMsgCountPerFrame)
                {
                    writeQueue.Add(group);
                    group = WriteMessageGroup.Alloc();
                    // With sendMsgCountPerFrame at 10, this fires once ten full groups (100
                    // messages) are waiting. The handler gets the unsent count from
                    // WriteMessageCount, and its exceptions are logged so they cannot break
                    // sending.
                    if (writeQueue.Count >= 10)
                    {
                        try
                        {
                            OnWriteCountWarningEvent?.Invoke(WriteMessageCount);
                        }
                        catch (Exception e)
                        {
                            Debug.LogError(e.Message);
                        }
                    }
                }
            }
            else
            {
                group = WriteMessageGroup.Alloc();
            }

            group.SetData(data);
            writeQueue.Add(group);
            // A chain is started only when none is running; otherwise the Flush posted by
            // SendCallback reaches this group later.
            if (!writing)
            {
                Flush();
            }
        }

        public override void StartReceive()
        {
            base.StartReceive();
            try
            {
                // Prepare returns the offset in readBuffer where ReadLength free bytes begin, and
                // BeginReceive fills from there; ProcessReadBuffer later commits the received
                // count with Submit.
                int readOffset = this.readBuffer.Prepare(ReadLength);
                this.socket.BeginReceive(this.readBuffer.Buffer, readOffset, ReadLength, SocketFlags.None,
                    this.ReceiveCallback, this);
            }
            catch (Exception e)
            {
                // If posting the receive fails, the socket is closed and the disconnect event is
                // raised at once.
                Debug.LogError($"[NetClient]Socket receive: {e.Message}");
                if (WebGLSocketProfile.isOpen)
                {
                    WebGLSocketProfile.OnSocketError(address, $"[NetClient]Socket receive: {e.Message}");
                    WebGLSocketProfile.OnReqCloseSocket(address, $"[NetClient]Socket receive: {e.Message}");
                }
                socket.Close();
                ExecuteDisconnectEvent();
            }
        }

        private void ConnectCallback(IAsyncResult ar)
        {
            ConnectDelegate onComplete = (ConnectDelegate)ar.AsyncState;
            try
            {
                socket.EndConnect(ar);
                if (WebGLSocketProfile.isOpen)
                {
                    WebGLSocketProfile.OnSocketConnect(address);
                }
                if (onComplete != null)
                {
                    //在网络线程调用会阻塞发送以及接收线程 切过来避免阻塞 不影响断线重连
                    bool isSucc = ar.IsCompleted;
                    SRPScheduler.Instance.PostTask(() => { onComplete(isSucc); });
                }
            }
            catch (ObjectDisposedException)
            { }
            catch (Exception e)
            {
                // Other connect failures report false to the caller's delegate only;
                // ExecuteConnectEvent is not called on this path.
                Debug.LogError($"[NetClient]Socket receive: {e.Message}");
                if (onComplete != null)
                {
                    SRPScheduler.Instance.PostTask(() => { onComplete(false); }); // 执行连接回调
                }
            }
        }

        /// <summary>
        /// Pops the front group and starts sending its current message from ByteSended onward;
        /// SendCallback continues through the rest of the group.
        /// </summary>
        private void Flush()
        {
            if (writeQueue.Count > 0)
            {
                WriteMessageGroup group = writeQueue[0];
                writeQueue.RemoveAt(0);
                try
                {
                    var message = group.GetWriteMessage();
                    if (WebGLSocketProfile.isOpen)
                    {
                        // The id is read 4 bytes past the send position to skip the length prefix.
                        // ByteSended is 0 for a group that is just starting, so these are the
                        // first two body bytes.
                        WebGLSocketProfile.OnSendMsg(BitConverter.ToUInt16(message.Buffer, message.ByteSended + 4),
                            message.BufferLength - message.ByteSended);
                    }

                    writing = true;
                    // The group is the async state, so SendCallback continues with that group
                    // without consulting writeQueue.
                    socket.BeginSend(message.Buffer, message.ByteSended, message.BufferLength - message.ByteSended,
                        SocketFlags.None, SendCallback, group);
                }
                catch (Exception e)
                {
                    // writing is cleared so a later SendMsg may call Flush again, but the socket
                    // is closed below, so that SendMsg takes its not-connected path.
                    Debug.LogError($"[NetClient]Socket send error: {e.Message}");
                    writing = false;
                    if (WebGLSocketProfile.isOpen)
                    {
                        WebGLSocketProfile.OnSocketError(address, $"[NetClient]send error: {e.Message}");
                        WebGLSocketProfile.OnReqCloseSocket(address, $"[NetClient]send error: {e.Message}");
                    }
                    socket.Close();
                    ExecuteDisconnectEvent();
                }
            }
            else
            {
                writing = false;
            }
        }

        private void SendCallback(IAsyncResult ar)
        {
            try
            {
                WriteMessageGroup group = (WriteMessageGroup)ar.AsyncState;
                var message = group.GetWriteMessage();
                int size = socket.EndSend(ar);
                // Partial sends are expected: if 60 bytes of a 100-byte frame are accepted, the
                // next BeginSend starts at offset 60 with 40 bytes.
                message.ByteSended += size;
                // 如果这条消息没发送完继续发送
                if (message.ByteSended < message.BufferLength)
                {
                    socket.BeginSend(
                        message.Buffer, message.ByteSended, message.BufferLength - message.ByteSended,
                        SocketFlags.None,
                        SendCallback, group);
                }
                else
                {
                    // Pop only moves the group's cursor; the finished WriteMessage returns to its
                    // pool when the whole group is freed.
                    group.Pop();
                    if (group.Payload > 0)
                    {
                        message = group.GetWriteMessage();
                        socket.BeginSend(message.Buffer, message.ByteSended,
                            message.BufferLength - message.ByteSended, SocketFlags.None, SendCallback, group);
                    }
                    else
                    {
                        // Freeing and the next Flush are posted through SRPScheduler, so the pools
                        // and writeQueue are not touched inside the socket callback. The finally
                        // block makes Flush run even if Free throws; without it, writing would
                        // stay true and sending would stop.
                        SRPScheduler.Instance.PostTask(() =>
                        {
                            try
                            {
                                WriteMessageGroup.Free(group);
                            }
                            finally
                            {
                                Flush();
                            }
                        });
                    }
                }
            }
            catch (ObjectDisposedException)
            { }
            catch (Exception e)
            {
                // Close and the disconnect event are posted rather than run here, as in the other
                // socket callbacks.
                Debug.LogError($"[NetClient]SendCallback, Socket send: {e.Message}");
                if (WebGLSocketProfile.isOpen)
                {
                    WebGLSocketProfile.OnSocketError(address, $"[NetClient]send error: {e.Message}");
                }
                SRPScheduler.Instance.PostTask(() =>
                {
                    if (WebGLSocketProfile.isOpen)
                    {
                        WebGLSocketProfile.OnReqCloseSocket(address, "");
                    }
                    socket.Close();
                    ExecuteDisconnectEvent();
                });
            }
        }

        private void ReceiveCallback(IAsyncResult ar)
        {
            try
            {
                // EndReceive returns 0 when the peer has closed the connection, which the else
                // branch handles.
                int count = socket.EndReceive(ar);
                if (count > 0)
                {
                    // The next receive is posted only after this batch is parsed, so this path
                    // keeps at most one receive outstanding and readBuffer is not written while
                    // ProcessReadBuffer reads it.
                    SRPScheduler.Instance.PostTask(() =>
                    {
                        ProcessReadBuffer(count); // 在主线程中处理读取到buffer缓冲区中的数据
                        if (socket.Connected)
                        {
                            StartReceive(); // 继续投递
                        }
                    });
                }
                else
                {
                    if (WebGLSocketProfile.isOpen)
                    {
                        WebGLSocketProfile.OnSocketError(address, $"Socket receive: length小于0");
                    }
                    SRPScheduler.Instance.PostTask(() =>
                    {
                        if (WebGLSocketProfile.isOpen)
                        {
                            WebGLSocketProfile.OnReqCloseSocket(address, "");
                        }
                        socket.Close();
                        ExecuteDisconnectEvent();
                    });
                }
            }
            catch (ObjectDisposedException)
            { }
            catch (Exception e)
            {
                Debug.LogError($"Socket receive: {e.Message}");
                if (WebGLSocketProfile.isOpen)
                {
                    WebGLSocketProfile.OnSocketError(address, $"Socket receive: {e.Message}");
                }
                SRPScheduler.Instance.PostTask(() =>
                {
                    if (WebGLSocketProfile.isOpen)
                    {
                        WebGLSocketProfile.OnReqCloseSocket(address, "");
                    }
                    socket.Close();
                    ExecuteDisconnectEvent();
                });
            }
        }

        /// <summary>
        /// Commits the newly received bytes, then cuts out as many complete frames as possible; a
        /// partial frame stays in readBuffer until a later receive completes it.
        /// </summary>
        private void ProcessReadBuffer(int length)
        {
            // A false result from Submit is only logged; parsing still runs over whatever payload
            // the buffer reports.
            if (!readBuffer.Submit(length))
            {
                Debug.LogError($"[NetClient]ProcessReadBuffer, NetClient receive buffer submit out of range.");
            }

            while (readBuffer.Payload >= 4)
            {
                // sizeBuf 为小端存储的无符号32位消息长度，结构为消息长度+消息体【id+序列化后的消息】
                uint sizeBuf = BitConverter.ToUInt32(readBuffer.Buffer, readBuffer.DataStart);
                // A declared length that cannot fit in readBuffer after its 4-byte header could
                // never complete, so the connection is closed instead of waiting. With ReadLength
                // at 1M the buffer holds 2,097,152 bytes, and the largest accepted body is
                // 2,097,148.
                if (sizeBuf > (uint)Math.Max(readBuffer.Buffer.Length - 4, 0))
                {
                    Debug.LogError($"[NetClient]ProcessReadBuffer, message length {sizeBuf} exceeds receive buffer size.");
                    if (WebGLSocketProfile.isOpen)
                    {
                        WebGLSocketProfile.OnSocketError(address, $"[NetClient]ProcessReadBuffer, message length {sizeBuf} exceeds receive buffer size.");
                        WebGLSocketProfile.OnReqCloseSocket(address, "");
                    }
                    socket.Close();
                    ExecuteDisconnectEvent();
                    return;
                }

                // Example: a header of 05 00 00 00 needs at least 9 bytes of payload. With 7
                // available, the loop stops and those bytes wait for more data.
                if (readBuffer.Payload < 4 + sizeBuf)
                {
                    break;
                }

                // Only the body, which begins with the 2-byte id, is copied to readMessage; its
                // length is kept in readMessage's own queue.
                readMessage.PushBuffer(readBuffer.Buffer, readBuffer.DataStart + 4, (int)sizeBuf);

                if (WebGLSocketProfile.isOpen)
                {
                    WebGLSocketProfile.OnReceiveMsg(
                        BitConverter.ToUInt16(readBuffer.Buffer, readBuffer.DataStart + 4),
                        (int)sizeBuf);
                }

                // Consume moves DataStart past the header and body, so the next iteration reads
                // the following frame's header.
                readBuffer.Consume((int)sizeBuf + 4);
            }
        }

        #region curlNet debug messages

        /// <summary>
        /// Counts unsent messages in queued groups only; the group currently being sent has left
        /// writeQueue and is not counted.
        /// </summary>
        public int WriteMessageCount
        {
            get
            {
                int n = 0;
                for (int i = 0; i < writeQueue.Count; i++)
                {
                    var group = writeQueue[i];
                    n += group.Payload;
                }

                return n;
            }
        }

        /// <summary>
        /// Bodies already parsed into readMessage but not yet dispatched by Update.
        /// </summary>
        public int ReadMessageCount
        {
            get { return readMessage.MessageCount; }
        }

        /// <summary>
        /// Id and count pair used only to sort the debug tallies.
        /// </summary>
        struct MsgInfo
        {
            public ushort msgType;
            public int count;
        }

        /// <summary>
        /// Tallies the queued outgoing messages by the id found 4 bytes into each frame, just after
        /// the length prefix, and logs them with the largest count first.
        /// </summary>
        public void PrintWriteQueueDebugLog()
        {
            Dictionary<ushort, int> dic = new Dictionary<ushort, int>();
            var count = 0;
            for (int i = 0; i < writeQueue.Count; i++)
            {
                var group = writeQueue[i];
                List<WriteMessage> l = group.messagesList;
                for (int j = 0; j < l.Count; j++)
                {
                    var msg = l[j];
                    if (msg == null)
                    {
                        continue;
                    }

                    var buffer = msg.Buffer;
                    var msgId = BitConverter.ToUInt16(buffer, 4);
                    if (!dic.TryGetValue(msgId, out int tempCount))
                    {
                        dic.Add(msgId, 0);
                    }

                    dic[msgId] = tempCount + 1;

                    count++;
                }
            }

            List<MsgInfo> sortMsgInfo = new List<MsgInfo>();
            foreach (KeyValuePair<ushort, int> keyValuePair in dic)
            {
                MsgInfo msgInfo = new MsgInfo();
                msgInfo.msgType = keyValuePair.Key;
                msgInfo.count = keyValuePair.Value;
                sortMsgInfo.Add(msgInfo);
            }

            sortMsgInfo.Sort((a, b) => { return b.count.CompareTo(a.count); });
            StringBuilder log = new StringBuilder();
            log.AppendFormat("total write buffer:{0}\t", count);
            for (int i = 0; i < sortMsgInfo.Count; i++)
            {
                var info = sortMsgInfo[i];
                log.AppendFormat("[{0}] {1}\t", info.msgType, info.count);
            }

            Debug.LogError(log.ToString());
        }

        /// <summary>
        /// Walks readMessage's buffer from DataStart, using each queued length in order and reading
        /// the id from the first 2 bytes of each body; this relies on PushBuffer placing bodies
        /// back to back in queue order.
        /// </summary>
        public void PrintReadQueueDebugLog()
        {
            Dictionary<ushort, int> dic = new Dictionary<ushort, int>();
            int[] arr = readMessage.readQueue.ToArray();
            NetBuffer buffer = readMessage.buffer;
            int offset = buffer.DataStart;
            for (int i = 0; i < arr.Length; i++)
            {
                int l = arr[i];
                ushort msgId = BitConverter.ToUInt16(buffer.Buffer, offset);
                offset += l;
                if (!dic.TryGetValue(msgId, out int tempCount))
                {
                    dic.Add(msgId, 0);
                }

                dic[msgId] = tempCount + 1;
            }

            List<MsgInfo> sortMsgInfo = new List<MsgInfo>();
            foreach (KeyValuePair<ushort, int> keyValuePair in dic)
            {
                MsgInfo msgInfo = new MsgInfo();
                msgInfo.msgType = keyValuePair.Key;
                msgInfo.count = keyValuePair.Value;
                sortMsgInfo.Add(msgInfo);
            }

            sortMsgInfo.Sort((a, b) => { return b.count.CompareTo(a.count); });
            StringBuilder log = new StringBuilder();
            log.AppendFormat("total read buffer:{0}\t", arr.Length);
            for (int i = 0; i < sortMsgInfo.Count; i++)
            {
                var info = sortMsgInfo[i];
                log.AppendFormat("[{0}] {1}\t", info.msgType, info.count);
            }

            Debug.LogError(log.ToString());
        }

        #endregion

        /// <summary>
        /// TryAdd keeps the first limit set for an id, and later calls for the same id are ignored;
        /// only Clear drops limits.
        /// </summary>
        public override void SetReadMsgMaxCount(int msgId, int maxCount)
        {
            msgMaxCountDic.TryAdd(msgId, maxCount);
        }

        public override void SetStopProcess(bool isStop)
        {
            base.SetStopProcess(isStop);
            // Resuming with bodies pending dispatches one batch at once instead of waiting for the
            // next frame.
            if (!isStop && readMessage != null && readMessage.MessageCount > 0)
            {
                Update();
            }
        }

        private void Update()
        {
            // 阻止消息处理
            if (stopProcess)
            {
                return;
            }
            int count = readMessage.MessageCount;
            if (count > 0)
            {
                // With the default bounds of 10 and 200, a queue of 3 gives 3, 30 gives 10, 500
                // gives 100 and 2000 gives 200.
                int c = count / 5; // 这一帧处理消息的数量
                if (c < minReadMsgCountPerFrame)
                {
                    c = Math.Min(minReadMsgCountPerFrame, count);
                }
                else if (c > maxReadMsgCountPerFrame)
                {
                    c = maxReadMsgCountPerFrame;
                }

                // With the budget limit off, the whole queue is drained this frame and per-id
                // limits are ignored.
                if (!BaseNetClient.isUseProcessBudgetLimit)
                {
                    c = count;
                }
                msgCountDic.Clear(); // 每帧重新统计消息号数量
                var stopFlag = false;
                for (int i = 0; i < c; i++)
                {
                    // 如果为true停止处理
                    if (stopFlag)
                    {
                        break;
                    }
                    int length = readMessage.PeekBufferLength(); // messageBuffer 可能是一个较大的缓冲区，因此需要每次放入之前检测长度，使用peek在不出队列的情况下查看队列第一个元素
                    if (messageBuffer.Length < length)
                    {
                        messageBuffer = new byte[length];
                    }

                    readMessage.PopBuffer(messageBuffer); // 将数据包出队保存
                    // The body that reaches its id limit is still dispatched below; stopFlag only
                    // stops the next one, which stays queued for a later frame.
                    stopFlag = TryCompleteReadMsg();
                    if (!BaseNetClient.isUseProcessBudgetLimit)
                    {
                        // 如果没有使用消息处理限制 解除处理逻辑的阻塞
                        stopFlag = false;
                    }
                    ExecuteReceiveEvent(messageBuffer, length);
                }

                // Uses the count from before dispatch, so with maxReadMsgCountPerFrame at 200 this
                // fires whenever more than 2000 bodies were queued at the start of the frame; the
                // handler receives the count that remains.
                if (count > 10 * maxReadMsgCountPerFrame)
                {
                    try
                    {
                        OnReadCountWarningEvent?.Invoke(ReadMessageCount);
                    }
                    catch (Exception e)
                    {
                        Debug.LogError(e.Message);
                    }
                }
            }
        }

        /// <summary>
        /// Counts messages per limited id and returns true when one reaches its limit. The counter
        /// for that id is not stored or reset at that point; Update clears all counters at the
        /// start of each frame.
        /// </summary>
        private bool TryCompleteReadMsg()
        {
            if (msgMaxCountDic.Count <= 0)
            {
                return false;
            }
            Array.Copy(messageBuffer, 0, msgIdBuffer, 0, 2); // 从消息中剥离消息号高低位到缓冲区中
            // Reads an unsigned UInt16, so ids from 0 to 65535 match limits registered as ints.
            var msgId = BitConverter.ToUInt16(msgIdBuffer);   // 小端存储 再从高低位中获取消息号
            // Example with a limit of 3: the first body adds the entry at 1, the second stores 2,
            // and the third reaches 3 and returns true, so three bodies of that id go out this
            // frame.
            if (msgMaxCountDic.ContainsKey(msgId))
            {
                if (msgCountDic.TryGetValue(msgId, out int count))
                {
                    count++;
                    if (count >= msgMaxCountDic[msgId])
                    {
                        return true;
                    }

                    msgCountDic[msgId] = count;
                }
                else
                {
                    msgCountDic.Add(msgId, 1);
                }
            }

            return false;
        }
    }
}
