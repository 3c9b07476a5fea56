/*
 * WebSocketState and CloseStatusCode are backed by ushort. The states run from 0 to 3 in
 * connection order, and the close codes use the standard websocket numbers, with Unknown set
 * outside that range at 65534.
 */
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
}
