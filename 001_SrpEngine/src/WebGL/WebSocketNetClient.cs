/*
 * Implements BaseNetClient over a WebSocket. Connect builds a ws or wss address, registers Update
 * as a per-frame listener and hands the socket a ReceiveBuffer. Each frame, ProcessReadBuffer
 * drains a budgeted number of queued messages into one reusable messageBuffer and raises
 * ExecuteReceiveEvent for each. Close and error events remove the frame listener and raise the
 * disconnect event, while Clear releases buffers, counters and the socket. Per-id caps set through
 * SetReadMsgMaxCount can end a frame's draining early.
 */
using System;
using System.Collections.Generic;
using SrpEngine.Modules;
using UnityEngine;


namespace SrpEngine.WebGL
{
    public class WebSocketNetClient : BaseNetClient
    {
        private string address;
        public WebSocket socket;
        /// <summary>
        /// Returned by SRPScheduler.AddFrameListener and kept to unregister Update. It is nulled
        /// once removed so the removal happens only once.
        /// </summary>
        private LinkedListNode<Action> handle;
        /// <summary>
        /// Filled by the socket and drained by ProcessReadBuffer. Created in Connect and disposed
        /// on close or Clear.
        /// </summary>
        private ReceiveBuffer receiveBuffer;
        /// <summary>
        /// Scratch buffer for one message at a time. It starts at 512 KiB, grows to fit the largest
        /// peeked message, and keeps that size until released.
        /// </summary>
        private byte[] messageBuffer;
        
        /// <summary>
        /// Bounds of the per-frame budget, used only when isUseProcessBudgetLimit is on.
        /// </summary>
        public int minReadMsgCountPerFrame = 10;
        public int maxReadMsgCountPerFrame = 200;

        /// <summary>
        /// Two-byte scratch for reading the message id from the start of a message.
        /// </summary>
        private byte[] msgIdBuffer = new byte[2];
        /// <summary>
        /// Per-id cap on messages handled per frame, and the per-frame counts checked against it.
        /// The counts are reset at the start of every ProcessReadBuffer.
        /// </summary>
        private Dictionary<int, int> msgMaxCountDic = new Dictionary<int, int>();
        private Dictionary<int, int> msgCountDic = new Dictionary<int, int>();

        public override void Connect(string host, int port, bool isWss, ConnectDelegate completeDelegate = null)
        {
            base.Connect(host, port, isWss, completeDelegate);

            string protocol = isWss ? "wss" : "ws";
            address = $"{protocol}://{host}:{port}";
            Debug.LogErrorFormat("[WebSocketNetClient] Connect: {0}", address);

            handle = SRPScheduler.Instance.AddFrameListener(Update);

            // TryCreateBuffers recreates any buffer that a previous close or Clear disposed.
            TryCreateBuffers();

            if (WebGLLoginLog.isOpenLog)
            {
                WebGLLoginLog.LogSocketMsg(String.Format("[WebSocketNetClient] Connect {0}", address));
            }

            if (WebGLSocketProfile.isOpen)
            {
                WebGLSocketProfile.OnReqConnect(address);
            }
            // The socket is given receiveBuffer, so the buffers must exist before this line.
            socket = new WebSocket(address, receiveBuffer);
            socket.OnOpen += OnSocketOpen;
            socket.OnClose += OnSocketClose;
            socket.OnError += OnSocketError;
            socket.ConnectAsync();
        }

        public void SetPlatformType(int platformType)
        {

        }

        private void TryCreateBuffers()
        {
            if (receiveBuffer == null)
            {
                receiveBuffer = new ReceiveBuffer();
            }
            if (messageBuffer == null)
            {
                messageBuffer = new byte[524288];
            }
        }

        /// <summary>
        /// Disposes the receive buffer and drops messageBuffer. A drain in progress sees
        /// messageBuffer as null and stops.
        /// </summary>
        private void TryDisposeBuffers()
        {
            if (receiveBuffer != null)
            {
                receiveBuffer.Dispose();
                receiveBuffer = null;
            }
            if (messageBuffer != null)
            {
                messageBuffer = null;
            }
        }

        /// <summary>
        /// Full teardown. Unlike OnSocketClose, it also clears the per-id counters and disposes the
        /// socket itself.
        /// </summary>
        public override void Clear()
        {
            base.Clear();

            msgMaxCountDic.Clear();
            msgCountDic.Clear();

            TryDisposeBuffers();
            if (handle != null)
            {
                SRPScheduler.Instance.RemoveFrameListener(handle);
                handle = null;
            }
            if (socket != null)
            {
                socket.Dispose();
                socket = null;
            }
        }

        /// <summary>
        /// Only requests closing; the buffer and listener cleanup happens when OnSocketClose fires.
        /// </summary>
        public override void Disconnect()
        {
            base.Disconnect();

            if (WebGLLoginLog.isOpenLog)
            {
                WebGLLoginLog.LogSocketMsg(String.Format("[WebSocketNetClient] Disconnect {0}", address));
            }

            if (WebGLSocketProfile.isOpen)
            {
                WebGLSocketProfile.OnReqCloseSocket(address, "Disconnect");
            }

            if (socket != null)
            {
                socket.CloseAsync();
            }
        }

        public override void StartReceive()
        {
        }


        private void OnSocketOpen(object sender, OpenEventArgs e)
        {
            if (WebGLSocketProfile.isOpen)
            {
                WebGLSocketProfile.OnSocketConnect(address);
            }

            if (WebGLLoginLog.isOpenLog)
            {
                WebGLLoginLog.LogSocketMsg(String.Format("[WebSocketNetClient] OnSocketOpen {0}", address));
            }

            ExecuteConnectEvent(true);
        }

        /// <summary>
        /// Stops per-frame draining and reports a disconnect, but keeps the buffers and the socket,
        /// which OnSocketClose or Clear release.
        /// </summary>
        private void OnSocketError(object sender, ErrorEventArgs e)
        {
            Debug.LogErrorFormat("[WebSocketNetClient] OnSocketError: Error {0}", e.Message);

            if (WebGLSocketProfile.isOpen)
            {
                WebGLSocketProfile.OnSocketError(address, e.Message.ToString());
            }
            if (handle != null)
            {
                SRPScheduler.Instance.RemoveFrameListener(handle);
                handle = null;
            }
            ExecuteDisconnectEvent();
        }

        private void OnSocketClose (object sender, CloseEventArgs e)
        {
            if (WebGLSocketProfile.isOpen)
            {
                WebGLSocketProfile.OnSocketClose(address, e.StatusCode.ToString(), e.Reason);
            }

            TryDisposeBuffers();

            if (handle != null)
            {
                SRPScheduler.Instance.RemoveFrameListener(handle);
                handle = null;
            }

            ExecuteDisconnectEvent();
        }


        /// <summary>
        /// The message id logged is read from the first two bytes of data. Sent bytes go into
        /// totalTransportSize, the same counter that received lengths use. A null socket logs and
        /// drops the message.
        /// </summary>
        public override void SendMsg(byte[] data)
        {
            base.SendMsg(data);

            if (socket == null)
            {
                Debug.LogError("[WebSocketNetClient] SendMsg BigBug!!!");
                return;
            }

            if (WebGLLoginLog.isOpenLog)
            {
                WebGLLoginLog.LogSocketMsg(String.Format("[WebSocketNetClient] SendMsg, id= {0}", BitConverter.ToUInt16(data)));
            }

            if (WebGLSocketProfile.isOpen)
            {
                WebGLSocketProfile.OnSendMsg(BitConverter.ToUInt16(data), data.Length);
            }

            totalTransportSize += data.Length;
            socket.SendAsync(data);
        }

        public void SetReadMsgHandleCount(int minCount, int maxCount)
        {
            minReadMsgCountPerFrame = minCount;
            maxReadMsgCountPerFrame = maxCount;
        }

        /// <summary>
        /// TryAdd keeps the first cap registered for an id; later calls for the same id are
        /// ignored.
        /// </summary>
        public override void SetReadMsgMaxCount(int msgId, int maxCount)
        {
            msgMaxCountDic.TryAdd(msgId, maxCount);
        }

        public override void SetStopProcess(bool isStop)
        {
            base.SetStopProcess(isStop);

            if (WebGLLoginLog.isOpenLog)
            {
                WebGLLoginLog.LogStep(String.Format("[WebSocketNetClient] SetStopProcess: {0}, {1}", isStop, receiveBuffer != null ? receiveBuffer.MessageCount : 0));
            }

            // Draining at once means messages held while processing was stopped do not wait for
            // the next frame.
            if (!isStop && receiveBuffer != null && receiveBuffer.MessageCount > 0)
            {
                //UI状态改变，准备处理剩余socket数据
                Update();
            }
        }
        private void Update()
        {
            WebGLProfiles.OnNetClientProcessReadBufferBegin();
            ProcessReadBuffer();
            WebGLProfiles.OnNetClientProcessReadBufferEnd();
        }

        /// <summary>
        /// Drains up to a budget of queued messages, and does nothing while stopProcess is set.
        /// </summary>
        private void ProcessReadBuffer()
        {
            if (stopProcess)
            {
                return;
            }

            msgCountDic.Clear();

            int countWait = receiveBuffer.MessageCount;

            if (countWait <= 0)
            {
                return;
            }

            //计算一共处理多少条消息合适
            int count = countWait / 5;
            // The budget is a fifth of the queue, clamped to the min and max and never above the
            // queue length. With the defaults of 10 and 200, 7 waiting gives 7, 30 waiting gives
            // 10 and 2000 waiting gives 200.
            if (count < minReadMsgCountPerFrame)
            {
                count = Math.Min(minReadMsgCountPerFrame, countWait);
            }
            else if (count > maxReadMsgCountPerFrame)
            {
                count = maxReadMsgCountPerFrame;
            }

            // With the budget limit off, every waiting message is processed and the per-id caps
            // are ignored.
            if (!isUseProcessBudgetLimit)
            {
                count = countWait;
            }

            bool stop = false;
            if (WebGLLoginLog.isOpenLog)
            {
                WebGLLoginLog.LogSocketMsg(String.Format("[WebSocketNetClient] ProcessReadBuffer Start, count={0}", receiveBuffer.MessageCount));
            }
            for (int processCount = 0; processCount < count; processCount++)
            {
                // messageBuffer becomes null once Clear or a close has run, which ends the drain.
                if (stop || messageBuffer == null)
                {
                    break;
                }

                // Peeks the next message length so messageBuffer can be grown before the fetch
                // copies into it.
                int msgMaxLen = receiveBuffer.PeekBufferLength();

                //检查是否要扩容
                if (messageBuffer.Length < msgMaxLen)
                {
                    messageBuffer = new byte[msgMaxLen];
                    Debug.LogErrorFormat("[WebSocketNetClient] ProcessReadBuffer, receiveBuffer length too long, {0} {1}", messageBuffer.Length, msgMaxLen);
                }
                int msgRealLen = receiveBuffer.FetchMessageInQueue(messageBuffer);
                totalTransportSize += msgRealLen;

                // Messages over 100 KiB are reported with their id, read from the first two bytes.
                if (msgRealLen > 100 * 1024)
                {
                    Array.Copy(messageBuffer, 0, msgIdBuffer, 0, 2);
                    ushort msgId = BitConverter.ToUInt16(msgIdBuffer);
                    Debug.LogErrorFormat("[WebSocketNetClient] ProcessReadBuffer, 单条协议数据超过100K, 需要处理！ msgId={0}, size={1}kb", msgId, msgMaxLen / 1024);
                }

                // When a cap is hit, the loop stops only after this message has still been
                // dispatched below.
                stop = TryCompleteReadMsg();
                if (!isUseProcessBudgetLimit)
                {
                    stop = false;
                }
                ExecuteReceiveEvent(messageBuffer, msgMaxLen);
            }

            if (WebGLLoginLog.isOpenLog)
            {
                WebGLLoginLog.LogSocketMsg(String.Format("[WebSocketNetClient] ProcessReadBuffer End!"));
            }
        }

        /// <summary>
        /// Counts messages per id within a frame and returns true once an id reaches its cap. The
        /// first occurrence only records 1. For example, cap 3 stops after the third message, but
        /// cap 1 stops after the second.
        /// </summary>
        private bool TryCompleteReadMsg()
        {
            // With no caps registered, draining never stops early.
            if (msgMaxCountDic.Count <= 0)
            {
                return false;
            }

            Array.Copy(messageBuffer, 0, msgIdBuffer, 0, 2);
            ushort msgId = BitConverter.ToUInt16(msgIdBuffer);

            if (msgMaxCountDic.ContainsKey(msgId))
            {
                if (msgCountDic.TryGetValue(msgId, out int msgCount))
                {
                    //有收到这改协议
                    msgCount++;
                    // On a hit the count is not stored, but the dictionary is cleared at the next
                    // ProcessReadBuffer anyway.
                    if (msgCount >= msgMaxCountDic[msgId])
                    {
                        return true;
                    }
                    else
                    {
                        msgCountDic[msgId] = msgCount;
                    }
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
