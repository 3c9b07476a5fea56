/*
 * Base class for network clients that holds the connect callback and the receive and disconnect
 * events. Connect, send, receive and disconnect are empty virtual methods for subclasses to
 * override. Subclasses report results through the protected Execute helpers, which call the stored
 * callback or raise the events when there are subscribers. The process budget flag is static, so
 * one setting applies to every client.
 */
using System;
using System.Net.Sockets;

namespace SrpEngine.WebGL
{
    public class BaseNetClient
    {
        public static int totalTransportSize = 0;
        protected static bool isUseProcessBudgetLimit = true;

        public delegate void ConnectDelegate(bool isCompleted);
        public delegate void DisconnectDelegate();
        public delegate void ReceiveDelegate(byte[] message, int length);

        private ConnectDelegate connectDelegate;
        public event ReceiveDelegate ReceiveEvent;
        public event DisconnectDelegate DisconnectEvent;

        /// <summary>
        /// This flag is set through SetStopProcess; this class only stores it.
        /// </summary>
        protected bool stopProcess = false;

        public static void SetUseProcessBudgetLimit(bool value)
        {
            isUseProcessBudgetLimit = value;
        }

        public virtual void SetStopProcess(bool isStop)
        {
            stopProcess = isStop;
        }

        public virtual void Connect(string host, int port, bool isWss, ConnectDelegate connectDelegate = null)
        {
            // Only the callback is kept here. A later Connect replaces it, and null makes
            // ExecuteConnectEvent do nothing.
            this.connectDelegate = connectDelegate;
        }

        public virtual void Disconnect()
        {

        }

        public virtual void Clear()
        {
            // Removes every subscriber from both events, one delegate at a time, using a snapshot
            // of the invocation list; the connect callback is left in place.
            if (DisconnectEvent != null)
            {
                Delegate[] delegates = DisconnectEvent.GetInvocationList();
                for (int i = 0; i < delegates.Length; i++)
                {
                    DisconnectEvent -= delegates[i] as DisconnectDelegate;
                }
            }

            if (ReceiveEvent != null)
            {
                Delegate[] delegates = ReceiveEvent.GetInvocationList();
                for (int i = 0; i < delegates.Length; i++)
                {
                    ReceiveEvent -= delegates[i] as ReceiveDelegate;
                }
            }
        }

        public virtual void StartReceive()
        {
        }

        public virtual void SetReadMsgMaxCount(int msgId, int maxCount)
        {

        }

        public virtual void SendMsg(byte[] data)
        {

        }

        protected void ExecuteConnectEvent(bool isCompleted)
        {
            if (connectDelegate != null)
            {
                connectDelegate(isCompleted);
            }
        }

        protected void ExecuteDisconnectEvent()
        {
            if (DisconnectEvent != null)
                DisconnectEvent();
        }

        protected void ExecuteReceiveEvent(byte[] message, int length)
        {
            // Raises the event with the same array and length it was given; nothing happens when
            // no one subscribed.
            if (ReceiveEvent != null)
                ReceiveEvent(message, length);
        }
    }
}
