/*
 * Starts and tears down the engine's singleton subsystems and drives their per-frame updates
 * through one persistent MonoBehaviour. On runtime load, StartUpEngine initializes the subsystems,
 * then an SRPEngine object is found or created. Its Update bumps FrameCount and, while
 * isAutoUpdate is set, ticks the subsystems; otherwise a caller must drive them through
 * ExecuteUpdate. Two static sets track assets to unload on restart or on scene change, and the
 * coroutine helpers run on the same instance.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Rendering;
using System;
using SrpEngine.Modules;
using SrpEngine.WebGL;

namespace SrpEngine{
    /// <summary>
    /// 引擎初始化, 在显示第一帧其实是两帧，因此会分帧加载。
    /// 该方案是为了在启动时增加Loading, 避免出现白屏时间太长的问题
    /// </summary>
    [ExecuteInEditMode()]
    [DisallowMultipleComponent]
    public class SRPEngine : MonoBehaviour {
        /// <summary>
        /// Counts Update calls since the last Awake, which resets it to 0.
        /// </summary>
        public static int FrameCount = 0;
        public static bool isAutoUpdate = true;
        private static SRPEngine impl;

        public enum EngineState{
            None,
            StartupBegin,
            StartupEnd,
            DisposeBegin,
            DisposeEnd,
        };

        public static bool isEngineRunning = false;

        static HashSet<UnityEngine.Object> AssetsNeedUnloadWhenGameRestart = new HashSet<UnityEngine.Object>();
        static HashSet<UnityEngine.Object> AssetsNeedUnloadWhenSceneChange = new HashSet<UnityEngine.Object>();

        /// <summary>
        /// Cached from GraphicsSettings by the first Awake that finds it null, so DisposeEngine can
        /// put the pipeline asset back after it has been cleared.
        /// </summary>
        static CaldadexRenderPipelineAsset defaultRenderPipleineAsset;
        void Awake(){
            SRPEngine.FrameCount = 0;

            if (null == defaultRenderPipleineAsset)
            {
                defaultRenderPipleineAsset = GetPipelineAsset();
            }
        }

        public void Update() {
            SRPEngine.FrameCount ++;

            if (isAutoUpdate)
            {
                InternalUpdate();
            }
        }

        /// <summary>
        /// Does nothing until StartUpEngine sets isEngineRunning, and stops as soon as
        /// DisposeEngine clears it.
        /// </summary>
        public void InternalUpdate(){
            if(isEngineRunning)
            {
                SRPTime.Update();

                SRPScheduler.Instance.Update();
                
                RenderTextures.Update();

                WebGLUpdateUrl.Update();
            }
        }
        
        void OnDestroy()
        {
        }

        void OnGUI()
        {

        }

        /// <summary>
        /// Acts only in play mode while no instance is recorded. An active object named SRPEngine
        /// is reused before a new one is created (GameObject.Find sees only active objects), and
        /// DontDestroyOnLoad keeps it across scene loads.
        /// </summary>
        static void CheckRuntimeInstance()
        {
            if(null == impl && Application.isPlaying)
            {
                var container = GameObject.Find(nameof(SRPEngine));
                if(null == container)
                {
                    container = new GameObject(nameof(SRPEngine), typeof(SRPEngine));
                }
               
                GameObject.DontDestroyOnLoad(container);
                impl = container.GetOrAddComponent<SRPEngine>();
            }
        }
        
        [RuntimeInitializeOnLoadMethod]
        static void OnRuntimeInitializeOnLoadMethod()
        {
            // Startup runs before the instance is looked up, so the engine is already marked
            // running by the first Update tick.
            StartUpEngine();
            CheckRuntimeInstance();
        }

        public static CaldadexRenderPipelineAsset GetPipelineAsset()
        {
           return GraphicsSettings.renderPipelineAsset as CaldadexRenderPipelineAsset;
        }

        public static void StartUpEngine(){
            // The running flag makes repeat calls a no-op; it is set before any subsystem
            // initializes.
            if (isEngineRunning )
                return;

            Debug.Log("[SRPEngine] StartUp");
            isEngineRunning = true;
            
            RenderTextures.Initialize();

            Executers.Instance.Initialize();
            Features.Instance.Initialize();
            Effects.Instance.Initialize();
            SRPScheduler.Instance.Initialize();
            
            WebGLBoundsCullings.Instance.Initialize();

            WebGLJobs.Instance.Initialize();
            GPUInstances.Instance.Initialize();
            AdaptivePerformances.Instance.Initialize();
        }

        public static void DisposeEngine(){
            // Clearing the flag first stops InternalUpdate from ticking subsystems while they are
            // disposed. Subsystems go down in roughly the reverse of startup order, with
            // RenderTextures, created first, released last.
            isEngineRunning = false;

            EnsureDisposePipeline();
            
            ClearColor();

            WebGLJobs.Instance.Dispose();

            WebGLBoundsCullings.Instance.Dispose();

            AdaptivePerformances.Instance.Dispose();
            SRPScheduler.Instance.Dispose();
            GPUInstances.Instance.Dispose();
            Effects.Instance.Dispose();
            Features.Instance.Dispose();
            Executers.Instance.Dispose();
            RenderTextures.Dispose();

            // Restores the cached asset to both QualitySettings and GraphicsSettings, replacing
            // the null set by EnsureDisposePipeline.
            if(null != defaultRenderPipleineAsset)
            {
                QualitySettings.renderPipeline = defaultRenderPipleineAsset;
                GraphicsSettings.renderPipelineAsset = defaultRenderPipleineAsset;
            }
        }

        public static void UnloadAllAssets()
        {
            // Unity's null comparison also skips assets that were destroyed after being
            // registered.
            foreach(var a in AssetsNeedUnloadWhenGameRestart)
            {
                if(null != a)
                    Resources.UnloadAsset(a);
            }
            AssetsNeedUnloadWhenGameRestart.Clear();

            foreach(var a in AssetsNeedUnloadWhenSceneChange)
            {
                if(null != a)
                    Resources.UnloadAsset(a);
            }
            AssetsNeedUnloadWhenSceneChange.Clear();
        }

        /// <summary>
        /// Both collections are HashSets, so adding an object twice to one set keeps a single
        /// entry. The same object can still sit in both sets if it is added once with each flag.
        /// </summary>
        public static void AddAsset(UnityEngine.Object obj, bool unloadWhenSceneChange){
            if(unloadWhenSceneChange)
                AssetsNeedUnloadWhenSceneChange.Add(obj);
            else
                AssetsNeedUnloadWhenGameRestart.Add(obj);
        }

        /// <summary>
        /// Removes from both sets, so the caller need not remember which flag was used when adding.
        /// </summary>
        public static void RemoveAsset(UnityEngine.Object obj){
            AssetsNeedUnloadWhenGameRestart.Remove(obj);
            AssetsNeedUnloadWhenSceneChange.Remove(obj);
        }

        /// <summary>
        /// 这些方法必须在SRPEngine中，避免切换管线后就没有MonoBehaviour函数了
        /// </summary>
        public static void OnPrepareChangeScene()
        {
            foreach(var a in AssetsNeedUnloadWhenSceneChange)
            {
                if(null != a)
                    Resources.UnloadAsset(a);
            }
            AssetsNeedUnloadWhenSceneChange.Clear();
        }

        private static void EnsureDisposePipeline()
        {
            var pipeline = RenderPipelineManager.currentPipeline as CaldadexRenderPipeline;
            // 在编辑器里并不删除pipelinAsset, 如果删除他pipelinAsset，在下一步的绘制中pipeline不会被执行，因此这空在编辑器里时pipeline.disposabled会总是为true，导致不会重新执行Render函数
            if(Application.isPlaying && null != pipeline && !pipeline.disposed)
            {
                GraphicsSettings.renderPipelineAsset = null;
            }
        }

        /// <summary>
        /// 清除缓存
        /// </summary>
        public static void ClearColor()
        {
            // Clears the currently active target's color and depth to black, running the pooled
            // buffer at once through Graphics rather than through a render context.
            CommandBuffer cmd = CommandBufferPool.Get(nameof(ClearColor));
            CoreUtils.SetRenderTarget(cmd, BuiltinRenderTextureType.CurrentActive, BuiltinRenderTextureType.CurrentActive, ClearFlag.Color | ClearFlag.Depth, Color.black);
            Graphics.ExecuteCommandBuffer(cmd);
            CommandBufferPool.Release(cmd);
        }

        /// <summary>
        /// These helpers need the runtime instance; without it, as in edit mode, start returns null
        /// and the stop calls do nothing.
        /// </summary>
        public static void ExecuteStopAllCoroutines()
        {
            if(null != impl)
            {
                impl.StopAllCoroutines();
            }
        }

        public static Coroutine ExecuteStartCoroutine(IEnumerator coroutine)
        {
            return null != impl ? impl.StartCoroutine(coroutine) : null;
        }

        public static void ExecuteStopCoroutine(Coroutine coroutine)
        {
            if(null != impl)
            {
                impl.StopCoroutine(coroutine);
            }
        }

        /// <summary>
        /// Meant for manual ticking. If isAutoUpdate is still on, it logs an error but runs anyway,
        /// so the subsystems tick a second time that frame.
        /// </summary>
        public static void ExecuteUpdate()
        {
            if(null != impl)
            {
                if(isAutoUpdate)
                {
                    Debug.LogErrorFormat("[SRPEngine] ExecuteUpdateEngine, 必须关掉isAutoUpdate才能调用该方法!");
                }
                impl.InternalUpdate();
            }
        }
    }
};
