/*
 * Static hooks for mobile browser input: registering a touch-end handler, which always returns 0
 * here, and attaching a focus-out handler by id.
 */
using System;

namespace WebGLSupport
{
    /// <summary>
    /// 官方提供的 WebGLInputPluginMobile.jslib 中的同名 c# 方法
    /// </summary>
    class WebGLInputMobilePlugin
    {
        public static int WebGLInputMobileRegister(Action<int> OnTouchEnd)
        {
            return 0;
        }

        public static void WebGLInputMobileOnFocusOut(int id, Action<int> OnFocusOut)
        {

        }
    }
}
