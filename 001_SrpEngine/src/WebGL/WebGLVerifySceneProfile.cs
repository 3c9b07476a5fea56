/*
 * Runs an automated pass that loads, one at a time, every scene bundle whose manifest key matches
 * a pattern, and then returns to the scene that was open at the start. A state machine advanced by
 * Update moves each bundle through three queues: load the Unity scene, start its environment
 * assets through ISceneOptimize, then wait at least one second of frame time before the next
 * scene. Asynchronous callbacks push the state forward and are ignored after Stop.
 * SetSceneFocusTransform must be called before Start, which reads the focus position. Progress
 * goes to a UI Text, and completion calls the supplied callback.
 */
namespace SrpEngine.WebGL
{
    using System.Collections;
    using System.Collections.Generic;
    using UnityEngine;
    using UnityEngine.SceneManagement;
    using System.IO;
    using System;
    using UnityEngine.UI;
    using SrpEngine.Modules;

    public class WebGLVerifySceneProfile
    {
        private enum State : int
        {
            None = 0,
            WaitLoadScene = 1,
            SceneLoading = 2,
            SceneLoadComplete = 3,
            SceneEnvLoading = 4,
            SceneEnvLoaded = 5,
        }

        /// <summary>
        /// Checked inside the load callbacks so that results arriving after Stop are dropped.
        /// </summary>
        private bool isOpen = false;
        private Text consoleText;
        private System.Action completeCallback;
        private State state = State.None;
        private int verifyMaxCount;
        private int verifyCount;
        private float nextCloseSceneTime;
        private Transform sceneFocusTransform;
        private string orignalSceneAbName;
        private Vector3 orignalScenePos;

        private Queue<string> waitLoadSceneQueue = new Queue<string>();
        private Queue<string> waitLoadLoadEnvQueue = new Queue<string>();
        private Queue<string> waitCloseSceneQueue = new Queue<string>();

        public void Start(Text text, System.Action callback)
        {
            this.isOpen = true;
            this.consoleText = text;
            this.completeCallback = callback;
            // Keeps keys with the map prefix and the _main suffix, minus one excluded key.
            foreach (var kvp in WebGLAssetBundleManifest.abMd5Dic)
            {
                var key = kvp.Key;
                if (key.StartsWith("scenes/map") && key.EndsWith("_main") && !key.Contains("f20_yw_guizhen_main"))
                {
                    this.waitLoadSceneQueue.Enqueue(key);
                }
            }
            // Records the current scene bundle and focus position so that GoBackToOrginalSceneName
            // can restore them; the Main/Models object must exist here.
            var scene = GameObject.Find("Main/Models").transform.GetComponentInParent<ISceneOptimize>();
            this.orignalSceneAbName = scene.GetUnitySceneBundleName();
            this.orignalScenePos = this.sceneFocusTransform.transform.position;
            this.state = State.WaitLoadScene;
            // Fixed at the start; verifyCount rises as each bundle is dequeued, so three bundles
            // log [1/3] to [3/3].
            this.verifyMaxCount = this.waitLoadSceneQueue.Count;
            this.verifyCount = 0;
            this.nextCloseSceneTime = 0;
            this.ConsoleLog(string.Format("[{0}/{1}] 开始检测Scene", this.verifyCount, this.verifyMaxCount));

            (WebGLProfiles.GetProfile(WebGLProfileType.WebGLErrorLogProfile) as WebGLErrorLogProfile).SetUseStackTrace(false);
            Debug.LogErrorFormat("======================开始Scene检测======================");
        }

        public void Stop()
        {
            this.isOpen = false;
            this.waitLoadSceneQueue.Clear();
            this.waitLoadLoadEnvQueue.Clear();
            this.waitCloseSceneQueue.Clear();
            this.state = State.None;
            // Stop goes back to the original scene even in the middle of the pass.
            this.GoBackToOrginalSceneName();
            Debug.LogErrorFormat("======================结束Scene检测======================");

            (WebGLProfiles.GetProfile(WebGLProfileType.WebGLErrorLogProfile) as WebGLErrorLogProfile).SetUseStackTrace(true);
            (WebGLProfiles.GetProfile(WebGLProfileType.WebGLErrorLogProfile) as WebGLErrorLogProfile).Stop((bool isSucc, string str)=>{
                (WebGLProfiles.GetProfile(WebGLProfileType.WebGLErrorLogProfile) as WebGLErrorLogProfile).Start();
            });
        }

        public void Update()
        {
            // The three steps run in this order each frame, but each one acts only in its own
            // state, so a scene advances one stage per callback.
            this.UpdateLoadScene();
            this.UpdateLoadEnv();
            this.UpdateCloseScene();
        }

        public void SetSceneFocusTransform(Transform transform)
        {
            this.sceneFocusTransform = transform;
        }

        private void UpdateLoadScene()
        {
            // Only one scene is in flight; while in SceneLoading nothing happens until the load
            // callback fires.
            if (this.state != State.WaitLoadScene)
            {
                return;
            }
            // With no matching bundles the queue starts empty, so the pass stays in WaitLoadScene
            // and the completion callback is not called.
            if (this.waitLoadSceneQueue.Count <= 0)
            {
                return;
            }
            var abName = this.waitLoadSceneQueue.Dequeue();
            ++this.verifyCount;
            this.ConsoleLog(string.Format("[{0}/{1}] 正在加载Prefab: {2}", this.verifyCount, this.verifyMaxCount, abName));
            this.state = State.SceneLoading;
            // The scene name is the last path segment, for example scenes/map01_main gives
            // map01_main.
            var sceneName = Path.GetFileName(abName);
            SceneLoads.LoadScene(abName, sceneName, LoadSceneMode.Single, (bool isSucc)=>{
                if (!isOpen)
                {
                    return;
                }
                // A failed load skips the environment stage and goes straight to the close step.
                if (!isSucc)
                {
                    this.state = State.SceneEnvLoaded;
                    this.waitCloseSceneQueue.Enqueue(abName);
                }
                else
                {
                    this.state = State.SceneLoadComplete;
                    this.waitLoadLoadEnvQueue.Enqueue(abName);
                }
            });
        }

        private void UpdateLoadEnv()
        {
            if (this.state != State.SceneLoadComplete)
            {
                return;
            }
            if (this.waitLoadLoadEnvQueue.Count <= 0)
            {
                return;
            }
            // Set before the lookups so that a missing "Main/Models" or ISceneOptimize skips this
            // scene and passes on to the close step.
            this.state = State.SceneEnvLoading;
            var abName = this.waitLoadLoadEnvQueue.Dequeue();
            var models = GameObject.Find("Main/Models");
            if(null == models)
            {
                this.state = State.SceneEnvLoaded;
                this.waitCloseSceneQueue.Enqueue(abName);
                return;
            }
            var scene = models.transform.GetComponentInParent<ISceneOptimize>();
            if(scene == null)
            {
                this.state = State.SceneEnvLoaded;
                this.waitCloseSceneQueue.Enqueue(abName);
                return;
            }
            // The success flag is not checked; either way the scene moves on to the close step.
            scene.StartLoadUnityAssets(abName, (bool isSucc) =>
            {
                if (!isOpen)
                {
                    return;
                }
                var sceneDriverPos = scene.GetSceneDriverPos();
                // A zero position is taken to mean no driver position, so the focus stays where it
                // is.
                if (sceneDriverPos != Vector3.zero)
                {
                    var transform = this.sceneFocusTransform;
                    transform.transform.position = sceneDriverPos;
                }
                scene.SetCenterPoint(this.sceneFocusTransform);
                this.state = State.SceneEnvLoaded;
                this.waitCloseSceneQueue.Enqueue(abName);
            });
        }

        private void UpdateCloseScene()
        {
            if (this.state != State.SceneEnvLoaded)
            {
                return;
            }
            if (this.waitCloseSceneQueue.Count <= 0)
            {
                return;
            }

            // 为了让WebGLDictonary打包发挥效果,加载卸载需要间隔.两个不同的Scene会打包成同一个Chunk,共享资源.如果卸载过早上一个Scene没有信息
            if (SRPTime.GetFrameTime() < this.nextCloseSceneTime)
            {
                return;
            }
            // nextCloseSceneTime starts at 0, so the first close passes at once; each later one
            // waits at least one second of frame time.
            this.nextCloseSceneTime = SRPTime.GetFrameTime() + 1;

            // After the last scene the pass finishes; otherwise the next bundle is loaded.
            if (this.verifyCount >= this.verifyMaxCount)
            {
                this.state = State.None;
                // The callback runs before the original scene has been reloaded.
                this.completeCallback();
                this.GoBackToOrginalSceneName();
                ConsoleLog(string.Format("检验完成! 数量 {0}", this.verifyMaxCount));
                Debug.LogErrorFormat("======================结束Scene检测======================");

                (WebGLProfiles.GetProfile(WebGLProfileType.WebGLErrorLogProfile) as WebGLErrorLogProfile).SetUseStackTrace(true);
                (WebGLProfiles.GetProfile(WebGLProfileType.WebGLErrorLogProfile) as WebGLErrorLogProfile).Stop((bool isSucc, string str)=>{
                    (WebGLProfiles.GetProfile(WebGLProfileType.WebGLErrorLogProfile) as WebGLErrorLogProfile).Start();
                });
            }
            else
            {
                this.state = State.WaitLoadScene;
            }
        }

        private void GoBackToOrginalSceneName()
        {
            var sceneName = Path.GetFileName(this.orignalSceneAbName);
            SceneLoads.LoadScene(this.orignalSceneAbName, sceneName, LoadSceneMode.Single, (bool isSucc) => {
                // Restores the saved focus position and recentres the scene on it; isSucc and
                // isOpen are not checked here.
                var models = GameObject.Find("Main/Models");
                var scene = models.transform.GetComponentInParent<ISceneOptimize>();
                this.sceneFocusTransform.position = this.orignalScenePos;
                scene.SetCenterPoint(this.sceneFocusTransform);
            });
        }

        private void ConsoleLog(string log)
        {
            // Each message replaces the previous one, so only the latest progress line is shown.
            this.consoleText.text = log;
        }
    }
}
