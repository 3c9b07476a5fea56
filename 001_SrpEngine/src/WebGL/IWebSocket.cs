/*
 * Contract for a websocket. ConnectAsync, CloseAsync and SendAsync return void, so their outcome
 * is seen only through the events and ReadyState.
 */
using System;

namespace SrpEngine.WebGL
{
    /// <summary>
    /// WebSocket 基础接口,支持异步操作
    /// </summary>
    public interface IWebSocket
    {
        /// <summary>
        /// WebSocket 连接地址
        /// </summary>
        string Address { get; }

        /// <summary>
        /// WebSocket 状态
        /// </summary>
        WebSocketState ReadyState { get; }

        /// <summary>
        /// 打开 WebSocket 连接
        /// </summary>
        void ConnectAsync();

        /// <summary>
        /// 关闭 WebSocket 连接
        /// </summary>
        void CloseAsync();

        /// <summary>
        /// 发送数据
        /// </summary>
        /// <param name="data">数据</param>
        void SendAsync(byte[] data);

        /// <summary>
        /// The handlers use the standard EventHandler signature, with a sender and typed event
        /// arguments.
        /// </summary>
        event EventHandler<OpenEventArgs> OnOpen;
        event EventHandler<CloseEventArgs> OnClose;
        event EventHandler<ErrorEventArgs> OnError;
        event EventHandler<MessageEventArgs> OnMessage;
    }
}
