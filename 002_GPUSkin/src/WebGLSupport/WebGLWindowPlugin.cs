/*
 * Static hooks that initialise the browser window layer, take callbacks for focus, blur and resize
 * events, and inject fullscreen handling; no state is kept.
 */
using System;

namespace WebGLSupport
{
    /// <summary>
    /// 官方提供的 WebGLWindowPlugin.jslib 中的同名 c# 方法
    /// </summary>
    static class WebGLWindowPlugin
    {
        public static void WebGLWindowInit()
        {
        }

        public static void WebGLWindowOnFocus(Action cb)
        {
        }

        public static void WebGLWindowOnBlur(Action cb)
        {
        }

        public static void WebGLWindowOnResize(Action cb)
        {
        }

        public static void WebGLWindowInjectFullscreen()
        {
        }
    }
}
