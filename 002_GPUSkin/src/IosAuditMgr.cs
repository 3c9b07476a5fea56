/*
 * Static bridge for a separate review UI. SwitchToIosAuditUI blanks the game's UI camera, and
 * BindMsgCallback stores a single handler that receives JSON text. Startup and SendMsgToAuditUI
 * have no body.
 */
using LitJson;
using UnityEngine;
using UnityEngine.Events;
/// <summary>
/// 平台审核demo，跟原生进行交互
/// 1、将过包审核单独独立出来，需要修改的东西不会影响正常的游戏流程，只需修改AuditMgr中过包审核部分的逻辑
/// 2、审核的ui资源单独放在一个包，避免引入到游戏中
/// </summary>
public class IosAuditMgr
{
    private static UnityAction<string> receiveMsgCallback;

    public static void Startup()
    {
    }

    public static void SendMsgToAuditUI(string jsonMsg)
    {
    }

    public static void SwitchToIosAuditUI()
    {
        // A culling mask of 0 renders no layers. The call throws if GameObject.Find or
        // GetComponent returns null.
        GameObject.Find("GameRoot/UICamera").GetComponent<Camera>().cullingMask = 0;
    }

    public static void BindMsgCallback(UnityAction<string> _receiveMsgCallback)
    {
        // Each bind replaces the previous handler, so only one handler receives messages.
        receiveMsgCallback = _receiveMsgCallback;
    }

    private static void OnReceiveMsgFromAuditUI(JsonData msg)
    {
        // Messages that arrive while no handler is bound are dropped without being logged.
        if (receiveMsgCallback != null)
        {
            string jsonMsg = JsonMapper.ToJson(msg);
            Debug.LogFormat("[IosAudit] 收到UI发来消息, {0}", jsonMsg);
            receiveMsgCallback(jsonMsg);
        }
    }
}
