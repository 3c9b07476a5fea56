/*
 * A singleton MonoBehaviour that receives calls from the page's JavaScript and forwards them.
 * Touch events go to WebGLTouch, but only on mobile web. Canvas focus changes set a static flag
 * and flush keyboard capture. Render info, GL buffer sizes, console errors and frame-debug data go
 * to profile objects fetched from WebGLProfiles on each call. Initialize creates the object only
 * once and only when WebGLChannelAgent.IsWeb is true.
 */
using SrpEngine.WebGL;
using UnityEngine.Rendering;
using UnityEngine.EventSystems;
using SrpEngine.WebGL;
using SrpEngine;
using UnityEngine;
using LuaInterface;

/// <summary>
/// JS调用Unity实现
/// </summary>
public class JsToUnity : MonoBehaviour {

    //单例实例
    private static JsToUnity instance = null;

    /// <summary>
    /// Starts true and only changes when OnFocusCanvas is called, so code reading it sees "focused"
    /// until the page reports otherwise.
    /// </summary>
    public static bool isFocusUnity = true;
    //实例化时初始化
    public static void Initialize() {
        // IsWeb reads WebGLChannelAgent.platSetting directly, so WebGLChannelAgent.Initialize must
        // have loaded the setting before this runs.
        if (instance == null && WebGLChannelAgent.IsWeb()) {
            instance = new GameObject(typeof(JsToUnity).Name).AddComponent<JsToUnity>();
            // Keeps the receiver alive across scene loads, so later calls still find it.
            DontDestroyOnLoad(instance.gameObject);
        }
    }

    /// <summary>
    /// Clearing the static reference lets a later Initialize create a new receiver instead of
    /// keeping a destroyed one.
    /// </summary>
    public void OnDestroy() {
        //销毁实例
        instance = null;
    }

    public void OnTouchStart(string info) {
        // Touch input from the page is ignored on non-mobile web.
        if (WebGLDevice.IsMobileWeb()) {
            WebGLTouch.OnWebTouchStart(info);
        }
    }

    public void OnTouchMove(string info) {
        if (WebGLDevice.IsMobileWeb()) {
            WebGLTouch.OnWebTouchMove(info);
        }
    }

    public void OnTouchEnd(string info) {
        if (WebGLDevice.IsMobileWeb()) {
            WebGLTouch.OnWebTouchEnd(info);
        }
    }

    public void OnTouchCancel(string info) {
        if (WebGLDevice.IsMobileWeb()) {
            WebGLTouch.OnWebTouchCancel(info);
        }
    }

    public void OnFocusCanvas(int is_focus) {
        // Any nonzero value counts as focused, so both 1 and -1 set the flag to true.
        isFocusUnity = is_focus != 0;
        WebGLSupport.WebGLInput.FlushCptureAllKeyboardInput();
    }

    public void SetWebGLRenderInfo(string inforStr) {
        // The profile is looked up again on every call rather than cached.
        var profile = WebGLProfiles.GetProfile(SrpEngine.WebGL.WebGLProfileType.WebGLRenderInfoProfile) as WebGLGLRenderInfoProfile;
        profile.RecordInfo(inforStr);
    }

    public void OnRecordGLBufferData(int glBufferDataSize) {
        // The buffer size in bytes passes straight to WebGLJSGC.
        WebGLJSGC.OnRecordGLBufferData(glBufferDataSize);
    }

    public void ConsoleErrorLog(string errorLog) {
        var profile = WebGLProfiles.GetProfile(SrpEngine.WebGL.WebGLProfileType.WebGLErrorProfile) as SrpEngine.WebGL.WebGLErrorLogProfile;
        profile.ConsoleErrorLog(errorLog);
    }

    public void SetFrameDebugGLCmdNames(string glCmdNames) {
        var profile = WebGLProfiles.GetProfile(SrpEngine.WebGL.WebGLProfileType.FrameDebugProfile) as SrpEngine.WebGL.WebGLFrameDebugProfile;
        profile.SetFrameDebugGLCmdNames(glCmdNames);
    }
    
    public void OnCaptureFrameDebugCmdData(string frameCmdData) {
        var profile = WebGLProfiles.GetProfile(SrpEngine.WebGL.WebGLProfileType.FrameDebugProfile) as SrpEngine.WebGL.WebGLFrameDebugProfile;
        profile.OnCaptureFrameDebugCmdData(frameCmdData);
    }
}
