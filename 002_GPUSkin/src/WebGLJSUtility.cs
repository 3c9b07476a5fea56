/*
 * Wraps browser-side features behind static calls: pixel ratio, console, GC, render profiling and
 * frame profiling. GetPlatformName turns the numeric id from WebJS_GetPlatformNameId into the
 * WebGLDevice.PlatformName web strings that Initialize stores.
 */
using SrpEngine.WebGL;
using LuaInterface;

public class WebGLJSUtility
{
    [NoToLua]
    public static int WebJS_GetPlatformNameId()
    {
        return 0;
    }

    [NoToLua]
    public static void WebJS_Copy(string content)
    {
    }

    public static void WebJS_SetDevicePixelRatio(float scale)
    {
    }

    public static float WebJS_GetDevicePixelRatio()
    {
        return 0f;
    }

    public static void WebJS_OpenConsole()
    {
    }

    public static void WebJS_OpenProfileGLRenderInfo()
    {
    }

    public static void WebJS_StopProfileGLRenderInfo()
    {
    }

    public static void WebJS_StartAutoTriggerGC()
    {
    }

    public static void WebJS_GC(int value)
    {
    }

    public static void WebJS_OpenShaderCompileOptimize()
    {
    }

    public static void WebJS_StartProfileFrameDebug()
    {
    }

    public static void WebJS_StopProfileFrameDebug()
    {
    }

    public static void WebJS_AddProfileFrameTag(int tag)
    {
    }

    public static string GetPlatformName()
    {
        int id = WebJS_GetPlatformNameId();
        if (id == 0)
        {
            return WebGLDevice.PlatformName.pcWeb;
        }
        else if (id == 1)
        {
            return WebGLDevice.PlatformName.androidWeb;
        }
        else if(id == 2)
        {
            return WebGLDevice.PlatformName.iosWeb;
        }

        // Any id other than 0, 1 or 2, for example 7, falls back to pcWeb, so callers always get
        // one of the three web names.
        return WebGLDevice.PlatformName.pcWeb;
    }
}
