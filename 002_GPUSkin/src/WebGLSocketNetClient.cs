/*
 * Creates the network client and wraps subscription to its receive and disconnect events.
 * CreateNetClient builds a WebSocketNetClient only when IsUseWebSocket is true, which it is not
 * here, so a NetClient comes back. The Listen methods return the delegate actually subscribed, for
 * the matching Unlisten call.
 */
using LuaInterface;
using SrpEngine.Modules;
using SrpEngine.WebGL;
using UnityEngine;
using UnityEngine.UI;
using static SrpEngine.WebGL.BaseNetClient;

/// <summary>
/// WebGL socket网路管理器
/// </summary>
public class WebGLSocketNetClient
{
    /// <summary>
    /// 是否使用WebScoket连接
    /// </summary>
    public static bool IsUseWebSocket()
    {
        return false;
    }

    public static BaseNetClient CreateNetClient()
    {
        if (IsUseWebSocket())
        {
            WebSocketNetClient netClient = new WebSocketNetClient();
            if (WebGLDevice.IsAndroidByteGame())
            {
                // Platform type 0 marks Android byte-game devices and 1 marks iOS; other devices
                // keep the client's default.
                netClient.SetPlatformType(0);
            }
            else if (WebGLDevice.IsIosByteGame())
            {
                netClient.SetPlatformType(1);
            }
            return netClient;
        }
        return new NetClient();
    }

    public delegate void ReceiveMessageDelegate(LuaByteBuffer message, int len);

    public static ReceiveDelegate ListenMessage(BaseNetClient client, ReceiveMessageDelegate receiveDelegate)
    {
        // The wrapper, not receiveDelegate, is what gets subscribed, so unsubscribing needs this
        // returned wrapper; each message gets a new LuaByteBuffer over the bytes and length.
        ReceiveDelegate receiveDelegateWarp = (bytes, len) =>
        {
            var luaByteBuffer = new LuaByteBuffer(bytes, len);
            receiveDelegate(luaByteBuffer, len);
        };
        client.ReceiveEvent += receiveDelegateWarp;
        return receiveDelegateWarp;
    }

    public static void UnlistenMessage(BaseNetClient client, ReceiveDelegate handle)
    {
        client.ReceiveEvent -= handle;
    }

    public static DisconnectDelegate ListenDisconnect(BaseNetClient client, DisconnectDelegate handler)
    {
        client.DisconnectEvent += handler;
        return handler;
    }

    public static void UnlistenDisconnect(BaseNetClient client, DisconnectDelegate handle)
    {
        client.DisconnectEvent -= handle;
    }
}
