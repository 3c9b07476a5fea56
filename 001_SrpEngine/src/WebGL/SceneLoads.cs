/*
 * Loads Unity scenes from asset bundles. It downloads the scene bundle and its manifest
 * dependencies, calls SceneManager.LoadScene, and finishes the item in a callback delayed through
 * SRPScheduler. Additive loads start at once and are tracked by scene name. Single loads run one
 * at a time through a queue whose head is the load in progress; before each one starts, bundles of
 * older finished single scenes are released according to WebGLMemory capacity. Under low memory,
 * Update and the completion step call TryUnloadFalseAllAb on the bundles of active scenes.
 * OnGameStop clears all state, and the isInitialized flag makes late download and scheduler
 * callbacks return without doing anything.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Pool;
using SrpEngine;
using SrpEngine.Modules;

namespace SrpEngine.WebGL
{
    public class SceneLoads
    {
        public enum LoadState
        {
            None,           //默认状态，未初始化
            Loading,        //加载中，可中断加载
            LoadFail,       //加载失败
            LoadCancel,     //加载被取消
            LoadSucc,       //加载成功
            LoadSuccAndActiving,                //加载完成和场景设置Active之后的时间间隔状态
            Unloaded,
        }

        public class SceneItem
        {
            public string unitySceneBundleName;
            public string unitySceneName;
            public LoadState loadState;
            public LoadSceneMode loadSceneMode;
            public System.Action<bool> loadComplete;
            /// <summary>
            /// Holds only the bundles that downloaded successfully for this scene, so failure,
            /// cancel and eviction release exactly what was obtained.
            /// </summary>
            public List<string> useAbNames = new List<string>();

            /// <summary>
            /// Every recorded bundle is released through WebGLBundleCache, and the list is emptied
            /// so a second call releases nothing.
            /// </summary>
            public void UnloadTrueAllAb()
            {
                foreach (string abName in useAbNames)
                {
                    WebGLBundleCache.ReleaseAssetBundle(abName);
                }
                useAbNames.Clear();
            }

            public void TryUnloadFalseAllAb()
            {
                // The loop walks backward so RemoveAt doesn't skip a name. Names that
                // TryAssetBundleUnloadFalse rejects stay in the list and are tried again on later
                // Updates.
                for (int i = useAbNames.Count-1; i >=0; i--)
                {
                    if (WebGLBundleCache.TryAssetBundleUnloadFalse(useAbNames[i])) 
                    {
                        useAbNames.RemoveAt(i);
                    }
                }
            }

            public class AssetItem
            {
                public string bundleName;
                public string assetName;
                public Object asset;
                public int assetSize;
            }
        }

        private static bool isInitialized = false;
        /// <summary>
        /// The head of the queue is the scene being loaded. It leaves the queue in the delayed
        /// completion step on success, or in the failure branch.
        /// </summary>
        private static Queue<SceneItem> loadSingleModeQueue = new Queue<SceneItem>();
        /// <summary>
        /// Finished single scenes are kept in completion order, oldest first, which is the order
        /// they are released in.
        /// </summary>
        private static List<SceneItem> loadedSingleScenes = new List<SceneItem>();
        private static Dictionary<string, SceneItem> additiveSceneDic = new Dictionary<string, SceneItem>();
        public static int totalLoadTimes = 0;
        public static int totalLoadMeshSize = 0;

        public static void Initialize()
        {
            isInitialized = true;
        }

        public static void OnGameStop()
        {
            isInitialized = false;
            loadSingleModeQueue.Clear();
            loadedSingleScenes.Clear();
            additiveSceneDic.Clear();
            totalLoadTimes = 0;
            totalLoadMeshSize = 0;
        }

        public static void Update()
        {
            foreach (var sceneItem in loadedSingleScenes)
            {
                // Under low memory this retries, each frame, the bundles an active scene still
                // holds.
                if(sceneItem.loadState == LoadState.LoadSuccAndActiving && WebGLMemory.memoryCapacity == WebGLMemory.MemoryCapacity.Low && sceneItem.useAbNames.Count>0)
                {
                    sceneItem.TryUnloadFalseAllAb();
                }
            }
        }

        public static void UnloadScene(string sceneName)
        {
            Debug.LogErrorFormat("UnloadScene 暂不支持 {0}", sceneName);
        }

        private static void TryUnloadLastLoadedSingleScenes()
        {
            if (!SystemInfos.GetIsAssetBundle())
            {
                return;
            }
            // number is how many of the oldest scenes to release. With 5 loaded, Normal gives 5 -
            // 3 = 2 and keeps 3, and High keeps up to 10. Low, or any other capacity, releases all
            // of them.
            int number = loadedSingleScenes.Count;
            if (WebGLMemory.memoryCapacity == WebGLMemory.MemoryCapacity.Low)
            {
                number = loadedSingleScenes.Count;//所有已经加载的单模式场景卸载
            }
            else if (WebGLMemory.memoryCapacity == WebGLMemory.MemoryCapacity.Normal)
            {
                number = Mathf.Max(loadedSingleScenes.Count - 3, 0);
            }
            else if (WebGLMemory.memoryCapacity == WebGLMemory.MemoryCapacity.High)
            {
                number = Mathf.Max(loadedSingleScenes.Count - 10, 0);//保留最后10个场景不卸载
            }
            int unloadCount = 0;
            for (int i = 0; i < loadedSingleScenes.Count; i++)
            {
                SceneItem lastSceneItem = loadedSingleScenes[i];
                bool isNeedUnload = false;
                // Scenes with this name are always released and don't count toward number.
                if (lastSceneItem.unitySceneName == "empytscene")
                {
                    isNeedUnload = true;//空场景必须卸载；
                }
                else if (unloadCount < number)
                {
                    unloadCount++;
                    isNeedUnload = true;
                }
                if (isNeedUnload)
                {
                    // Stepping i back after RemoveAt keeps the loop on the item that moved into
                    // slot i.
                    loadedSingleScenes.RemoveAt(i);
                    i--;
                    lastSceneItem.UnloadTrueAllAb();
                }
            }
        }

        public static void LoadScene(string bundleName, string sceneName, LoadSceneMode loadSceneMode, System.Action<bool> loadComplete)
        {
            SceneItem sceneItem = new SceneItem();
            sceneItem.unitySceneBundleName = bundleName;
            sceneItem.unitySceneName = sceneName;
            sceneItem.loadSceneMode = loadSceneMode;
            sceneItem.loadComplete = loadComplete;
            if (loadSceneMode == LoadSceneMode.Additive)
            {
                // A second additive load of the same name replaces the stored item, but the
                // earlier load keeps running.
                additiveSceneDic[sceneName] = sceneItem;
                LoadSceneInSceneItem(sceneItem);
            }
            else
            {
                //进入下载队列，开始下一步下载。
                loadSingleModeQueue.Enqueue(sceneItem);
                // Only a load that arrives at an empty queue starts here. Later ones wait for
                // TryLoadNextScene after the current load finishes or fails.
                if (loadSingleModeQueue.Count == 1)
                {
                    TryUnloadLastLoadedSingleScenes();
                    LoadSceneInSceneItem(sceneItem);
                }
            }
        }

        private static void LoadSceneInSceneItem(SceneItem sceneItem)
        {
            // The scene bundle comes first, so the list is never empty and LoadSceneAbs always
            // reaches its callback once the downloads answer.
            List<string> loadAbList = new List<string>();
            loadAbList.Add(sceneItem.unitySceneBundleName);
            List<string> depList = WebGLAssetBundleManifest.GetABDepList(sceneItem.unitySceneBundleName);
            foreach (string dep in depList)
            {
                loadAbList.Add(dep);
            }
            sceneItem.loadState = LoadState.Loading;
            WebGLProfiles.OnLoadSceneBegin(sceneItem.unitySceneName);
            LoadSceneAbs(sceneItem, loadAbList, (bool isSucc) =>
            {
                if (!isSucc)
                {
                    sceneItem.loadState = LoadState.LoadFail;
                    sceneItem.UnloadTrueAllAb();
                    Debug.LogErrorFormat("[SceneLoads] LoadSceneInSceneItem Fail, {0}, {1}, {2}", sceneItem.unitySceneBundleName, sceneItem.unitySceneName, sceneItem.loadSceneMode);
                    if (sceneItem.loadSceneMode == LoadSceneMode.Additive && additiveSceneDic.ContainsKey(sceneItem.unitySceneName))
                    {
                        additiveSceneDic.Remove(sceneItem.unitySceneName);
                    }
                    // loadComplete is invoked without a null check, so callers must pass a
                    // delegate.
                    sceneItem.loadComplete(false);
                    // A failed single load leaves the queue so the next one can start.
                    if (sceneItem.loadSceneMode == LoadSceneMode.Single)
                    {
                        // Dequeue assumes the failed single item is the head, which holds because
                        // single loads only start from the head of the queue.
                        loadSingleModeQueue.Dequeue();
                        TryLoadNextScene();
                    }
                    return;
                }
                else
                {
                    // An additive item marked LoadCancel by the time its bundles arrive releases
                    // them and returns without calling loadComplete.
                    if (sceneItem.loadSceneMode == LoadSceneMode.Additive && sceneItem.loadState == LoadState.LoadCancel)
                    {
                        Debug.LogErrorFormat("[SceneLoads] LoadSceneInSceneItem 场景已被取消加载", sceneItem.unitySceneBundleName, sceneItem.unitySceneName, sceneItem.loadSceneMode);
                        sceneItem.UnloadTrueAllAb();
                        return;
                    }
                    sceneItem.loadState = LoadState.LoadSucc;
                    SceneManager.LoadScene(sceneItem.unitySceneName, sceneItem.loadSceneMode);
                    // The item is moved into loadedSingleScenes and reported only in this delayed
                    // step. The state check drops the step if the item's state changed in the
                    // meantime.
                    SRPScheduler.Instance.Delay(() =>
                    {
                        if (!isInitialized)
                        {
                            return;
                        }
                        if (sceneItem.loadState != LoadState.LoadSucc)
                        {
                            return;
                        }
                        if (sceneItem.loadSceneMode == LoadSceneMode.Single)
                        {
                            if (loadSingleModeQueue.Count > 0)
                            {
                                loadSingleModeQueue.Dequeue();
                            }
                            else
                            {
                                Debug.LogErrorFormat("[SceneLoads] BigBug, loadSingleModeQueue队列为空", sceneItem.unitySceneBundleName, sceneItem.unitySceneName, sceneItem.loadSceneMode);
                            }
                            // Adding the scene here makes it a candidate for release when the next
                            // single load starts.
                            loadedSingleScenes.Add(sceneItem);
                        }
                        WebGLProfiles.OnLoadSceneEnd(sceneItem.unitySceneName);
                        sceneItem.loadState = LoadState.LoadSuccAndActiving;
                        if (WebGLMemory.memoryCapacity == WebGLMemory.MemoryCapacity.Low)
                        {
                            sceneItem.TryUnloadFalseAllAb();
                        }
                        sceneItem.loadComplete(true);
                        if (sceneItem.loadSceneMode == LoadSceneMode.Single)
                        {
                            // The next queued single load starts only after loadComplete has
                            // returned.
                            TryLoadNextScene();
                        }
                    });
                }
            });
        }

        private static void TryLoadNextScene() 
        {
            // Peek leaves the item at the head while it loads, so later LoadScene calls see a
            // non-empty queue and wait.
            if (loadSingleModeQueue.Count > 0)
            {
                TryUnloadLastLoadedSingleScenes();
                LoadSceneInSceneItem(loadSingleModeQueue.Peek());
            }
        }

        private static void LoadSceneAbs(SceneItem sceneItem, List<string> loadAbList, System.Action<bool> callback)
        {
            // All download callbacks share isSucc and loadedCount. The callback fires once, after
            // the last bundle answers, and gets false if any download failed. For example, 3
            // bundles with one failure give callback(false) on the third answer.
            bool isSucc = true;
            int loadedCount = 0;
            int maxCount = loadAbList.Count;
            foreach (string abName in loadAbList)
            {
                WebGLLoadUtility.DownloadAssetBundle(abName,  (AssetBundle ab, WebGLLoadUtility.LoadResult loadResult) =>
                {
                    // After OnGameStop the bundle is handed back and not counted, so callback
                    // never fires for this load.
                    if (!isInitialized)
                    {
                        if (null != ab)
                        {
                            WebGLBundleCache.ReleaseAssetBundle(abName);
                        }
                        return;
                    }
                    if (loadResult != WebGLLoadUtility.LoadResult.Success)
                    {
                        isSucc = false;
                    }
                    else
                    {
                        sceneItem.useAbNames.Add(abName);
                    }
                    loadedCount++;
                    if (loadedCount >= maxCount)
                    {
                        callback(isSucc);
                    }
                     
                },  WebGLLoadUtility.LoadPriority.WxSync, WebGLLoadUtility.LoadRequester.Scene);
            }
        }
    }
}
