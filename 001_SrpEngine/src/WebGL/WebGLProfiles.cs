/*
 * Routes game and engine events to the profiler objects and stands between them and the host page.
 * A single lazily built array holds one instance per profile type, indexed by the enum's value.
 * Update, OnGameStop, OnEnterGameScene and named events fan out over every entry and then to the
 * static report, triangle and automated modules. Targeted hooks for effects, actors, frames and
 * network reads cast one entry to its concrete type. Battery, pixel ratio and Lua memory use
 * callbacks the game may register, and fall back to SystemInfos, or to zero and no action, when
 * none is set.
 */
using System;
using UnityEngine;
using SrpEngine.Modules;

namespace SrpEngine.WebGL
{
    /// <summary>
    /// The profiler hub: one profile object for each WebGLProfileType, created on first use, and
    /// the game events forwarded to them. Uploads and downloads go through the IWebGLLoad host;
    /// battery, pixel ratio and Lua GC through the actions the game sets.
    /// </summary>
    public static class WebGLProfiles
    {
        /// <summary>
        /// Built on first access through Profiles and kept from then on; GetProfile relies on the
        /// position of each entry.
        /// </summary>
        private static WebGLBaseProfile[] profiles;
        private static string reportUrl = string.Empty;
        private static string reportGameId = string.Empty;
        private static Action<Action<int>> getSystemBatteryAction;
        private static Func<float> getPixelRatioAction;
        private static Action<float> setPixelRatioAction;
        /// <summary>
        /// Lua's collectgarbage(opt): "count" gives the Lua memory in KB, "stop"/"restart" pause it.
        /// </summary>
        private static Func<string, double> luaCollectgarbageAction;

        private static WebGLBaseProfile[] Profiles
        {
            get
            {
                // Same order as WebGLProfileType.
                return profiles ??= new WebGLBaseProfile[]
                {
                    new WebGLLuaProfile(), new WebGLFpsProfile(), new WebGLErrorLogProfile(), new WebGLCpuProfile(),
                    new WebGLGLRenderInfoProfile(), new WebGLMemoryProfile(), new WebGLDownloadProfile(), new WebGLLoadProfile(),
                    new WebGLAssetProfile(), new WebGLGoProfile(), new WebGLABProfile(), new WebGLLoginProfile(),
                    new WebGLPowerProfile(), new WebGLParticleSystemProfile(), new WebGLSkinProfile(), new WebGLEffectProfile(),
                    new WebGLSceneProfile(), new WebGLUIProfile(), new WebGLFrameDebugProfile(), new WebGLVerifyProfiles(),
                    new WebGLShaderProfile(), new WebGLAudioProfile(), new WebGLSocketProfile(),
                };
            }
        }

        public static WebGLBaseProfile GetProfile(WebGLProfileType profileType)
        {
            // Casts the enum to int and indexes the array, so a value past the last entry throws
            // IndexOutOfRangeException.
            return Profiles[(int)profileType];
        }

        public static void OpenProfile()
        {
            // Only sets the SystemInfos flag; no profile's Start is called here.
            SystemInfos.SetIsOpenProfile(true);
        }

        public static void Update()
        {
            foreach (var profile in Profiles)
            {
                profile.Update();
            }
            // After every profile has updated, the report generator, triangle counter and
            // automated profile are ticked, in that order.
            WebGLGenerateReports.Update();
            WebGLTriangleProfile.Update();
            WebGLAutomatedProfile.Update();
        }

        public static void OnGameStop()
        {
            foreach (var profile in Profiles)
            {
                profile.OnGameStop();
            }
            // Same fan-out as Update, except that WebGLAutomatedProfile receives no game-stop call
            // here.
            WebGLGenerateReports.OnGameStop();
            WebGLTriangleProfile.OnGameStop();
        }

        #region host
        public static string GetTitle()
        {
            // Used as the prefix of the uploaded CSV file names in the scene, asset and bundle
            // profiles.
            return WebGLLoadUtility.iWebglLoad.GetReportTitle();
        }

        public static string GetPlatformName()
        {
            return Application.platform.ToString();
        }

        public static void SetReportUrl(string url, string gameId)
        {
            reportUrl = url;
            reportGameId = gameId;
        }

        public static string GetReportGameId()
        {
            return reportGameId;
        }

        public static void ReportFile(string fileName, string content, Action<bool, string> callback)
        {
            // Plain-text uploads go through the same host loader as the profiles' CSV uploads and
            // differ only in content type.
            WebGLLoadUtility.iWebglLoad.UploadFile(fileName, content, "application/txt", callback);
        }

        public static void DownloadFile(string fileName, Action<bool, string> callback)
        {
            WebGLLoadUtility.iWebglLoad.DownLoadFile(fileName, callback);
        }

        public static void SetSystemBatteryAsyncAction(Action<Action<int>> action)
        {
            getSystemBatteryAction = action;
        }

        /// <summary>
        /// Without a registered action, the battery level is read synchronously and the callback
        /// runs before this returns; with one, the timing is up to that action.
        /// </summary>
        public static void GetSystemBatteryAsync(Action<int> callback)
        {
            if (null == getSystemBatteryAction)
            {
                callback(SystemInfos.GetBatteryLevel());
                return;
            }
            getSystemBatteryAction(callback);
        }

        /// <summary>
        /// Getter and setter are stored separately, so passing null for either makes only that
        /// direction fall back to SystemInfos.
        /// </summary>
        public static void SetPixelRatioAction(Func<float> getAction, Action<float> setAction)
        {
            getPixelRatioAction = getAction;
            setPixelRatioAction = setAction;
        }

        public static float GetPixelRatio()
        {
            return null != getPixelRatioAction ? getPixelRatioAction() : SystemInfos.GetDevicePixelRatio();
        }

        public static void SetPixelRatio(float pixelRatio)
        {
            if (null != setPixelRatioAction)
            {
                setPixelRatioAction(pixelRatio);
                return;
            }
            SystemInfos.SetDevicePixelRatio(pixelRatio);
        }

        public static void SetLuaCollectgarbageAction(Func<string, double> action)
        {
            luaCollectgarbageAction = action;
        }

        public static double GetLuaMem()
        {
            // With no action registered, the reported Lua memory is 0 rather than an error.
            return null != luaCollectgarbageAction ? luaCollectgarbageAction("count") : 0;
        }

        public static void SetLuaGCState(bool isOn)
        {
            // Does nothing until an action is registered, so the GC state cannot be changed before
            // the game sets one.
            luaCollectgarbageAction?.Invoke(isOn ? "restart" : "stop");
        }
        #endregion

        #region events
        /// <summary>
        /// Passes the same label to every profile and then to the triangle profile. Callers build
        /// the label from a prefix and a value; for example, level 12 gives "RoleLevelUp 12".
        /// </summary>
        private static void AddEventName(string eventName)
        {
            foreach (var profile in Profiles)
            {
                profile.AddEventName(eventName);
            }
            WebGLTriangleProfile.AddEventName(eventName);
        }

        /// <summary>
        /// Unlike named events, entering the game scene reaches the report generator but not the
        /// triangle profile.
        /// </summary>
        public static void OnEnterGameScene()
        {
            foreach (var profile in Profiles)
            {
                profile.OnEnterGameScene();
            }
            WebGLGenerateReports.OnEnterGameScene();
        }

        public static void OnRoleLevelUp(int level)
        {
            AddEventName("RoleLevelUp " + level);
        }

        public static void OnOtherEvent(string eventName)
        {
            AddEventName(eventName);
        }

        public static void OnLoadSceneBegin(string sceneName)
        {
            AddEventName("LoadSceneBegin " + sceneName);
        }

        /// <summary>
        /// The event label is added first. The scene profile then switches to the new name, so draw
        /// data recorded from now on goes into that scene's row. Only after that does the triangle
        /// profile hear of the change.
        /// </summary>
        public static void OnLoadSceneEnd(string sceneName)
        {
            AddEventName("LoadSceneEnd " + sceneName);
            (GetProfile(WebGLProfileType.WebGLSceneProfile) as WebGLSceneProfile).SetScene(sceneName);
            WebGLTriangleProfile.OnChangeScene();
        }

        public static void OnSceneFocusTransformChange(Transform focusTransform)
        {
            (GetProfile(WebGLProfileType.WebGLVerifyProfiles) as WebGLVerifyProfiles).SetSceneFocusTransform(focusTransform);
        }

        /// <summary>
        /// Each effect event goes to the particle, skin and effect profiles in that order; the
        /// disable and destroy hooks below follow the same pattern.
        /// </summary>
        public static void OnEffectEnable(SRPEffect effect)
        {
            (GetProfile(WebGLProfileType.WebGLParticleSystemProfile) as WebGLParticleSystemProfile).OnEffectEnable(effect);
            (GetProfile(WebGLProfileType.WebGLSkinProfile) as WebGLSkinProfile).OnEffectEnable(effect);
            (GetProfile(WebGLProfileType.WebGLEffectProfile) as WebGLEffectProfile).OnEffectEnable(effect);
        }

        public static void OnEffectDisable(SRPEffect effect)
        {
            (GetProfile(WebGLProfileType.WebGLParticleSystemProfile) as WebGLParticleSystemProfile).OnEffectDisable(effect);
            (GetProfile(WebGLProfileType.WebGLSkinProfile) as WebGLSkinProfile).OnEffectDisable(effect);
            (GetProfile(WebGLProfileType.WebGLEffectProfile) as WebGLEffectProfile).OnEffectDisable(effect);
        }

        public static void OnEffectDestroy(SRPEffect effect)
        {
            (GetProfile(WebGLProfileType.WebGLParticleSystemProfile) as WebGLParticleSystemProfile).OnEffectDestroy(effect);
            (GetProfile(WebGLProfileType.WebGLSkinProfile) as WebGLSkinProfile).OnEffectDestroy(effect);
            (GetProfile(WebGLProfileType.WebGLEffectProfile) as WebGLEffectProfile).OnEffectDestroy(effect);
        }

        /// <summary>
        /// Actor render events go only to the skin profile.
        /// </summary>
        public static void OnActorEnable(IActorRender actorRender)
        {
            (GetProfile(WebGLProfileType.WebGLSkinProfile) as WebGLSkinProfile).OnActorRenderEnable(actorRender);
        }

        public static void OnActorDisable(IActorRender actorRender)
        {
            (GetProfile(WebGLProfileType.WebGLSkinProfile) as WebGLSkinProfile).OnActorRenderDisable(actorRender);
        }

        public static void OnActorDestroy(IActorRender actorRender)
        {
            (GetProfile(WebGLProfileType.WebGLSkinProfile) as WebGLSkinProfile).OnActorRenderDestroy(actorRender);
        }

        /// <summary>
        /// Begin and end are forwarded to the frame-debug profile, which receives per-camera starts
        /// through OnCameraRenderBegin.
        /// </summary>
        public static void OnPipelineMonitorRenderBegin()
        {
            (GetProfile(WebGLProfileType.WebGLFrameDebugProfile) as WebGLFrameDebugProfile).OnPipelineMonitorRenderBegin();
        }

        public static void OnPipelineMonitorRenderEnd()
        {
            (GetProfile(WebGLProfileType.WebGLFrameDebugProfile) as WebGLFrameDebugProfile).OnPipelineMonitorRenderEnd();
        }

        public static void OnCameraRenderBegin(Camera camera)
        {
            (GetProfile(WebGLProfileType.WebGLFrameDebugProfile) as WebGLFrameDebugProfile).OnCameraRenderBegin(camera);
        }

        /// <summary>
        /// Starts a CPU sample under a fixed label; OnNetClientProcessReadBufferEnd calls End with
        /// no label to close it.
        /// </summary>
        public static void OnNetClientProcessReadBufferBegin()
        {
            (GetProfile(WebGLProfileType.WebGLCpuProfile) as WebGLCpuProfile).Begin("NetClient.ProcessReadBuffer");
        }

        public static void OnNetClientProcessReadBufferEnd()
        {
            (GetProfile(WebGLProfileType.WebGLCpuProfile) as WebGLCpuProfile).End();
        }
        #endregion
    }
}
