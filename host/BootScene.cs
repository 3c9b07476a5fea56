// The engine's part of the start, shared by the host and the tests: what the scene and the player give the game
// before GameRoot wakes (the WebGLPlatSetting asset in Resources, AssetBundle mode, a persistent-data folder, the
// "GameRoot" object with UILayer, BaseView, UICamera, EventSystem and, in profile mode, the ProfileWindow panel), then GameRoot
// itself; and the frames run until the loader has finished.
using System;
using System.IO;
using System.Linq;
using System.Threading;
using SrpEngine;
using SrpEngine.WebGL;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class BootScene
{
    public static GameRoot Boot(string queryUrl, bool useProfile = false)
    {
        Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "Program", "boot_" + Guid.NewGuid().ToString("N"));
        var setting = ScriptableObject.CreateInstance<WebGLPlatSetting>();
        setting.name = "WebGLPlatSetting";
        setting.queryUrl = queryUrl;
        setting.platType = WebGLPlatType.Web;
        setting.useProfile = useProfile;
        Resources.Register("WebGLPlatSetting", setting);
        SystemInfos.SetIsAssetBundle(true);

        var root = new GameObject("GameRoot");
        Child(root, "UILayer", typeof(RectTransform), typeof(Canvas));
        // The base-view canvas with its scaler and the views' snapshot background.
        var baseView = Child(root, "BaseView", typeof(RectTransform), typeof(Canvas), typeof(CanvasScaler));
        Child(baseView, "SnapShotBackground", typeof(RectTransform), typeof(RawImage));
        Child(root, "UICamera", typeof(Camera));
        Child(root, "EventSystem", typeof(EventSystem), typeof(StandaloneInputModule));
        if (useProfile)
        {
            // The profile panel: a toggle, and a background with the console text and the button templates.
            var window = Child(root, "ProfileWindow", typeof(RectTransform));
            Child(window, "Toggle", typeof(Toggle));
            var background = Child(window, "BackGround", typeof(RectTransform));
            Child(background, "ConsoleTxt", typeof(Text));
            var panel = Child(background, "Panel", typeof(RectTransform));
            foreach (var button in new[] { "CommonBtn1", "CommonBtn2", "GenerateReportsBtn" }) Child(Child(panel, button, typeof(Button)), "Text", typeof(Text));
        }
        return root.AddComponent<GameRoot>();
    }

    static GameObject Child(GameObject parent, string name, params Type[] components)
    {
        var go = new GameObject(name, components);
        go.transform.SetParent(parent.transform, false);
        return go;
    }

    /// <summary>
    /// Runs frames, a few ms of real time each so the HTTP replies can arrive, until GameRoot logs the end of
    /// the load; returns that line ("[GameRoot] load complete: True|False reason"), null when maxFrames ran out.
    /// </summary>
    public static string RunUntilLoaded(int maxFrames)
    {
        int from = Debug.messages.Count;
        for (int i = 0; i < maxFrames && !PlayerLoop.quitRequested; i++)
        {
            PlayerLoop.RunFrame();
            string done = Messages(from).FirstOrDefault(m => m.StartsWith("[GameRoot] load complete"));
            if (done != null) return done.TrimEnd();
            Thread.Sleep(5);
        }
        return null;
    }

    public static string[] Messages(int from)
    {
        lock (Debug.messages) return Debug.messages.Skip(from).Select(m => m.message).ToArray();
    }

    // Ends the game as leaving the scene does: GameRoot's OnDestroy stops the loader and the modules.
    public static void Shutdown()
    {
        if (GameRoot.Instance) UnityEngine.Object.DestroyImmediate(GameRoot.Instance.gameObject);
    }
}
