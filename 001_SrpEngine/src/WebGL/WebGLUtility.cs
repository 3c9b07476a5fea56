/*
 * Log kinds for on-screen output, and the platform a build runs on. WebGLPlatType fixes each
 * number explicitly, from 0 to 11, so existing values keep their numbers when members are added.
 */
using UnityEngine;



namespace SrpEngine.WebGL
{
    /// <summary>
    /// 代码中打的log直接在手机上打印（一行字）
    /// log最好打在主线程
    /// </summary>
    public enum WebGLLogType
    {
        Error = 0,
        Error_One,  //用来测试机上显示原始版本号
        Error_More,
        Error_All,
        BugHunter,
        UnityErrorCodeI,
        UnCatch,
    }

    public enum WebGLPlatType
    {
        Web = 0,
        Weixin = 1,
        Android = 2,
        IOS = 3,
        Windows = 4,
        Editor = 5,
        HwQuick = 6,
        ByteGame = 7,
        OPPO = 8,
        VIVO = 9,
        XIAOMI = 10,
        MGC = 11,
        WebGL_Web = Web,
        WebGL_WX = Weixin,
        WebGL_AndroidApp = Android,
        WebGL_IOSApp = IOS,
        WebGL_WindowsApp = Windows,
        WebGL_HW_QUICK = HwQuick,
        WebGL_ByteGame = ByteGame,
        WebGL_OPPO = OPPO,
        WebGL_VIVO = VIVO,
        WebGL_XIAOMI = XIAOMI,
        WebGL_MGC = MGC,
    }
}
