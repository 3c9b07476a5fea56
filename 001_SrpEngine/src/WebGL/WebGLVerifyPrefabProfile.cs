/*
 * Checks prefabs by walking the asset bundles in WebGLAssetBundleManifest whose keys end in
 * _prefab and start with actors or effects2. Each bundle is downloaded, all its GameObjects are
 * loaded, and each one is instantiated under a layer root and later destroyed. A single State
 * value moves the work through these stages one item at a time, and each Update runs the four
 * stage methods in pipeline order, so one call can advance several stages. verifyCount counts
 * bundles taken from the queue and decides completion. Stack traces in the error log profile are
 * off during the run; completion or Stop turns them back on and restarts that profile.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using SrpEngine.Modules;

namespace SrpEngine.WebGL
{
    //遍历解析包中记录的所有prefab，逐个下载，加载和释放
    public class WebGLVerifyPrefabProfile
    {
        /// <summary>
        /// Only one bundle or object is in flight; the -ing states block every stage until the step
        /// finishes or a callback arrives.
        /// </summary>
        private enum State
        {
            None,
            WaitDownload,
            ABDownloading,
            ABDownloaded,
            PrefabLoading,
            PrefabLoaded,
            GoCreating,
            GoCreated,
        }

        private bool isOpen = false;

        private Text consoleText;
        private Action completeCallback;

        private Transform sceneObjectLayerRoot;
        private Transform effectLayerRoot;
        private Transform uiLayerRoot;

        private Transform scenefocusTransform;

        private State state;

        private int verifyMaxCount;
        private int verifyCount;

        private Queue<string> waitDownloadABQueue = new Queue<string>();
        private Queue<AssetBundle> waitLoadPrefabQueue = new Queue<AssetBundle>();
        private Queue<GameObject> waitCreateGoQueue = new Queue<GameObject>();
        private Queue<GameObject> waitDestroyGoQueue = new Queue<GameObject>();


        /// <summary>
        /// Earliest frame time for the next destroy, giving a 0.25 s gap between destroys.
        /// </summary>
        private float nextDestoryGoTime = 0f;

        /// <summary>
        /// Builds the bundle queue and sets state to WaitDownload; text receives progress lines and
        /// callback runs on completion.
        /// </summary>
        public void Start(Text text, Action callback)
        {
            isOpen = true;
            consoleText = text;
            completeCallback = callback;

            // Layer roots are found by path in the scene hierarchy.
            sceneObjectLayerRoot = GameObject.Find("GameRoot/SceneObjLayer").transform;
            effectLayerRoot = GameObject.Find("GameRoot/EffectLayer").transform;
            uiLayerRoot = GameObject.Find("GameRoot/UILayer").transform;

            foreach (KeyValuePair<string, WebGLAssetBundleManifest.AssetBundleItem> item in WebGLAssetBundleManifest.abMd5Dic)
            {
                string key = item.Key;
                if (key.EndsWith("_prefab"))
                {
                    if (key.StartsWith("actors") ||
                        key.StartsWith("effects2"))
                    {
                        waitDownloadABQueue.Enqueue(key);
                    }
                }
            }

            state = State.WaitDownload;
            // Fixed at start; the run completes when verifyCount, raised as each bundle is
            // dequeued, reaches this value.
            verifyMaxCount = waitDownloadABQueue.Count;
            verifyCount = 0;
            nextDestoryGoTime = 0f;

            ConsoleLog(string.Format("[{0}/{1}] 开始检测Prefab", verifyCount, verifyMaxCount));

            WebGLErrorLogProfile errorLog = WebGLProfiles.GetProfile(WebGLProfileType.WebGLErrorLogProfile) as WebGLErrorLogProfile;
            errorLog.SetUseStackTrace(false);

            Debug.LogErrorFormat("======================开始Prefab检测======================");
        }

        /// <summary>
        /// Cancels the run: queued bundles and prefabs are dropped and objects awaiting destroy are
        /// destroyed at once; a download still pending is ignored on return because isOpen is
        /// false.
        /// </summary>
        public void Stop()
        {
            isOpen = false;

            state = State.None;

            waitDownloadABQueue.Clear();
            waitLoadPrefabQueue.Clear();
            waitCreateGoQueue.Clear();
            foreach (GameObject go in waitDestroyGoQueue)
            {
                GameObject.Destroy(go);
            }
            waitDestroyGoQueue.Clear();

            Debug.LogErrorFormat("======================结束Prefab检测======================");

            WebGLErrorLogProfile errorLog = WebGLProfiles.GetProfile(WebGLProfileType.WebGLErrorLogProfile) as WebGLErrorLogProfile;
            errorLog.SetUseStackTrace(true);
            // The error log profile is stopped and, once its callback runs, started again.
            errorLog.Stop((bool isSucc, string str) =>
            {
                WebGLErrorLogProfile errorLog1 = WebGLProfiles.GetProfile(WebGLProfileType.WebGLErrorLogProfile) as WebGLErrorLogProfile;
                errorLog1.Start();
            });
        }

        public void Update()
        {
            if (!isOpen)
            {
                return;
            }

            UpdateDownloadPrefabAb();
            UpdateLoadPrefabs();
            UpdateCreateGo();
            UpdateDestoryGo();
        }

        public void SetSceneFocusTransform(Transform transform)
        {
            scenefocusTransform = transform;
        }
        private void UpdateDownloadPrefabAb()
        {
            if(state != State.WaitDownload || waitDownloadABQueue.Count <= 0)
            {
                return;
            }

            string abName = waitDownloadABQueue.Dequeue();
            // Counted when taken, not when finished, so a failed download still counts toward
            // completion.
            verifyCount++;
            ConsoleLog(string.Format("[{0}/{1}] 正在下载: {2}", verifyCount, verifyMaxCount, abName));

            state = State.ABDownloading;
            // State stays ABDownloading until OnDownloadPrefabABComplete runs.
            WebGLLoadUtility.DownloadAssetBundle(abName, OnDownloadPrefabABComplete, WebGLLoadUtility.LoadPriority.Sync, WebGLLoadUtility.LoadRequester.AssetCheckProfile);
        }
        private void OnDownloadPrefabABComplete(AssetBundle ab, WebGLLoadUtility.LoadResult loadResult)
        {
            if (!isOpen)
            {
                return;
            }
            // A failed or null result skips the bundle: finish if it was the last one, otherwise
            // go back to downloading.
            if (null == ab || WebGLLoadUtility.LoadResult.Success != loadResult)
            {
                if (verifyCount >= verifyMaxCount)
                {
                    OnVerifyComplete();
                }
                else
                {
                    state = State.WaitDownload;
                }
                return;
            }

            state = State.ABDownloaded;
            waitLoadPrefabQueue.Enqueue(ab);
        }

        private void UpdateLoadPrefabs()
        {
            if(state != State.ABDownloaded || waitLoadPrefabQueue.Count <= 0)
            {
                return;
            }

            AssetBundle ab = waitLoadPrefabQueue.Dequeue();
            ConsoleLog(string.Format("[{0}/{1}] 正在加载Prefab: {2}", verifyCount, verifyMaxCount, ab.name));

            state = State.PrefabLoading;
            // Every GameObject asset of the bundle is queued; a bundle with none moves on
            // directly.
            GameObject[] goArr = ab.LoadAllAssets<GameObject>();
            for (int i = 0; i < goArr.Length; ++i)
            {
                waitCreateGoQueue.Enqueue(goArr[i]);
            }

            if (goArr.Length > 0)
            {
                state = State.PrefabLoaded;
            }
            else if (verifyCount >= verifyMaxCount)
            {
                OnVerifyComplete();
            }
            else
            {
                state = State.WaitDownload;
            }
        }

        private void UpdateCreateGo()
        {
            if (state != State.PrefabLoaded || waitCreateGoQueue.Count <= 0)
            {
                return;
            }

            GameObject prefab = waitCreateGoQueue.Dequeue();
            ConsoleLog(string.Format("[{0}/{1}] 正在创建Go: {2}", verifyCount, verifyMaxCount, prefab.name));

            state = State.GoCreating;
            GameObject go = GameObject.Instantiate<GameObject>(prefab);
            go.name = string.Format("{0}(ProfileVerify)",go.name);
            IActorRender actorRender = go.GetComponent<IActorRender>();
            SRPEffect effect = go.GetComponent<SRPEffect>();

            // Actors go under the scene layer at scenefocusTransform, which must be set before the
            // run, with mesh and material LOD level 0; effects go to the UI or effect layer by the
            // UI bit of assetMask; other objects stay at the root.
            if (null != actorRender)
            {
                go.transform.SetParent(sceneObjectLayerRoot);
                go.transform.position = scenefocusTransform.position;

                actorRender.SetUseMeshLODLevel(0);
                actorRender.SetUseMaterialLODLevel(0);
            }
            else if(null != effect)
            {
                if((effect.assetMask & AssetMaskFlag.UI) != AssetMaskFlag.None)
                {
                    go.transform.SetParent(uiLayerRoot);
                }
                else
                {
                    go.transform.SetParent(effectLayerRoot);
                }
            }

            state = State.GoCreated;

            // Objects are destroyed one at a time in creation order.
            waitDestroyGoQueue.Enqueue(go);
        }

        private void UpdateDestoryGo()
        {
            if (state != State.GoCreated || waitDestroyGoQueue.Count <= 0)
            {
                return;
            }

            // The first destroy can happen in the same Update that created the object, since
            // nextDestoryGoTime starts at 0; later ones wait 0.25 s after the previous destroy.
            if (SRPTime.GetFrameTime() < nextDestoryGoTime)
            {
                return;
            }

            GameObject go = waitDestroyGoQueue.Dequeue();
            ConsoleLog(string.Format("[{0}/{1}] 正在释放Go: {2}", verifyCount, verifyMaxCount, go.name));

            nextDestoryGoTime = SRPTime.GetFrameTime() + 0.25f;
            GameObject.Destroy(go);

            // After each destroy, the next object of this bundle is created; once none is left,
            // completion is checked based on bundles taken.
            if (waitCreateGoQueue.Count > 0)
            {
                state = State.PrefabLoaded;
            }
            else if (verifyCount >= verifyMaxCount)
            {
                OnVerifyComplete();
            }
            else
            {
                // All objects of this bundle are done; the next bundle is downloaded.
                state = State.WaitDownload;
            }
        }

        /// <summary>
        /// State None stops every stage, the completion callback runs before the final console
        /// line, and the error log profile gets stack traces back and is restarted. isOpen stays
        /// true, so Update keeps calling the stages, which all return at None.
        /// </summary>
        private void OnVerifyComplete()
        {
            {
                state = State.None;
                completeCallback();
                ConsoleLog(string.Format("检验完成! 数量 {0}", verifyMaxCount));

                Debug.LogErrorFormat("======================完成Prefab检测======================");

                WebGLErrorLogProfile errorLog = WebGLProfiles.GetProfile(WebGLProfileType.WebGLErrorLogProfile) as WebGLErrorLogProfile;
                errorLog.SetUseStackTrace(true);
                errorLog.Stop((bool isSucc, string str) =>
                {
                    WebGLErrorLogProfile errorLog1 = WebGLProfiles.GetProfile(WebGLProfileType.WebGLErrorLogProfile) as WebGLErrorLogProfile;
                    errorLog1.Start();
                });
            }
        }
       
        /// <summary>
        /// Replaces the text, so only the latest progress line is shown.
        /// </summary>
        private void ConsoleLog(string log)
        {
            consoleText.text = log;
        }
    }
}
