// The engine's part of the start, shared by the host and the tests: what the scene and the player give the game
// before GameRoot wakes (the WebGLPlatSetting asset in Resources, AssetBundle mode, a persistent-data folder, the
// "GameRoot" object with UILayer, UICamera and EventSystem), then GameRoot itself; and the frames run until the
// loader has finished.
using System;
using System.IO;
using System.Linq;
using System.Threading;
using SrpEngine;
using SrpEngine.WebGL;
using UnityEngine;
using UnityEngine.EventSystems;

public static class BootScene
{
    public static GameRoot Boot(string queryUrl)
    {
        Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "Program", "boot_" + Guid.NewGuid().ToString("N"));
        var setting = ScriptableObject.CreateInstance<WebGLPlatSetting>();
        setting.name = "WebGLPlatSetting";
        setting.queryUrl = queryUrl;
        setting.platType = WebGLPlatType.Web;
        Resources.Register("WebGLPlatSetting", setting);
        SystemInfos.SetIsAssetBundle(true);

        var root = new GameObject("GameRoot");
        Child(root, "UILayer", typeof(RectTransform), typeof(Canvas));
        Child(root, "UICamera", typeof(Camera));
        Child(root, "EventSystem", typeof(EventSystem), typeof(StandaloneInputModule));
        return root.AddComponent<GameRoot>();
    }

    static void Child(GameObject root, string name, params Type[] components) =>
        new GameObject(name, components).transform.SetParent(root.transform, false);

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
