// One test process is one player: the scene, the pipeline asset, AB mode, the log filter, the frame time and the
// persistent-data folder are process-wide. A test class deriving from PlayerTest takes them as they are before each
// test and Dispose puts them back; what the test left in the scene goes as on leaving a scene (DontDestroyOnLoad
// objects, the engine's and modules' own, stay: their owners stop them, or the test with DestroyNewObjects).
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using SrpEngine;
using SrpEngine.WebGL;
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.SceneManagement;

public abstract class PlayerTest : IDisposable
{
    // The player fixes persistentDataPath before any script runs, and statics read it once (WebGLWebAudio's cache root).
    public static readonly string DataPath = Path.Combine(Path.GetTempPath(), "Program", "tests_" + Guid.NewGuid().ToString("N"));
    static PlayerTest()
    {
        Application.persistentDataPath = DataPath;
        RuntimeHelpers.RunClassConstructor(typeof(WebGLWebAudio).TypeHandle);
    }

    readonly HashSet<GameObject> sceneBefore = new HashSet<GameObject>(SceneManager.GetActiveScene().GetRootGameObjects());
    readonly HashSet<GameObject> objectsBefore = new HashSet<GameObject>(UnityEngine.Object.FindObjectsOfType<GameObject>(true));
    readonly RenderPipelineAsset graphicsAsset = GraphicsSettings.renderPipelineAsset, qualityAsset = QualitySettings.renderPipeline;
    readonly bool assetBundle = SystemInfos.GetIsAssetBundle(), logEnabled = Debug.unityLogger.logEnabled;
    readonly LogType logFilter = Debug.unityLogger.filterLogType;
    readonly float frameDeltaTime = PlayerLoop.frameDeltaTime;
    readonly string dataPath = Application.persistentDataPath;

    // Destroys every object the test made, DontDestroyOnLoad ones too, but the engine's own (SRPEngine runs the
    // download coroutines, Scheduler the posted tasks).
    protected void DestroyNewObjects()
    {
        foreach (var go in UnityEngine.Object.FindObjectsOfType<GameObject>(true))
            if (go && !objectsBefore.Contains(go) && go.name != "SRPEngine" && go.name != "Scheduler") UnityEngine.Object.DestroyImmediate(go);
    }

    public virtual void Dispose()
    {
        foreach (var go in SceneManager.GetActiveScene().GetRootGameObjects())
            if (!sceneBefore.Contains(go)) UnityEngine.Object.DestroyImmediate(go);
        if (GraphicsSettings.renderPipelineAsset != graphicsAsset) { GraphicsSettings.renderPipelineAsset = graphicsAsset; PlayerLoop.RunFrame(); }
        QualitySettings.renderPipeline = qualityAsset;
        SystemInfos.SetIsAssetBundle(assetBundle);
        Debug.unityLogger.logEnabled = logEnabled;
        Debug.unityLogger.filterLogType = logFilter;
        PlayerLoop.frameDeltaTime = frameDeltaTime;
        Application.persistentDataPath = dataPath;
    }
}
