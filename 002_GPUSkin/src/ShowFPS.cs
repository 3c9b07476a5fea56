/*
 * Drives a debug overlay that, once the WebGL device is initialized and display is switched on,
 * rewrites a single Text every frame with frame rate, battery drain, render counters and many
 * memory, pool, download and particle readings pulled from static engine counters. Visibility
 * comes from a static flag that is seeded once from the platform settings and can later be changed
 * through SetSwich. Update shows or hides the Canvas and SafeAreaAdpater to match that flag. Most
 * readings are paired with a running peak held in a field that is never reset, so the overlay
 * shows current and highest values since the component was created. Profiler recorders are started
 * lazily by TryStartRecording and always released through TryStopRecording.
 */
using SrpEngine;
using UnityEngine;
using UnityEngine.UI;

public class ShowFPS : MonoBehaviour
{
    /// <summary>
    /// Length in seconds of each frame-rate sampling window; the FPS shown is the average over the
    /// last finished window, not a per-frame value.
    /// </summary>
    public float fpsMeasuringDelta = 1.0f;
    
    /// <summary>
    /// Time accumulated in the current sampling window; it is reset together with m_FrameCount each
    /// time a window closes.
    /// </summary>
    float timePassed;
    int m_FrameCount;
    /// <summary>
    /// Last computed frame rate, stored as a whole number; it stays 0 until the first window
    /// closes.
    /// </summary>
    float m_FPS;
    public Text text;

    Canvas canvas;
    private SafeAreaAdpater safeAreaAdpater;
    private string s;
    /// <summary>
    /// Highest battery level seen so far; the first reading below it starts the drain measurement.
    /// </summary>
    private int maxBatteryLevel;
    /// <summary>
    /// Drain bookkeeping: the first pair anchors the whole-session average, the last pair moves to
    /// each new lower level, and the cost times are frame-time units per battery level, derived in
    /// Update.
    /// </summary>
    private int firstCalcBatteryCostTimeStamp;
    private int firstCaclBatteryCostLevel;
    private int avageBatteryCostTime;
    private int lastCalcBatteryCostTimeStamp;
    private int lastCaclBatteryCostLevel;
    private int caclBatteryCostTime;
    private int minCaclBatteryCostTime;

    /// <summary>
    /// Static so SetSwich can change it without a reference to the component; every instance shares
    /// it.
    /// </summary>
    private static bool isShowfps = false;
    /// <summary>
    /// Makes sure the platform setting is copied into isShowfps only once, so a later SetSwich call
    /// is not overwritten by it.
    /// </summary>
    private bool isUseShowFpsCalced = false;

    /// <summary>
    /// 是否启用复杂数据分析
    /// </summary>
    bool isUseRecored = false;
    
    /// <summary>
    /// Guards the recorders so StartNew and Dispose each run once per recording period.
    /// </summary>
    private bool isRecordering = false;

    /// <summary>
    /// Tracks whether the overlay is currently shown, so Canvas and SafeAreaAdpater are toggled
    /// only when visibility changes, not every frame.
    /// </summary>
    private bool isProfiling = false;
    
    /// <summary>
    /// Peaks of the render counters, updated only while isUseRecored is set; the triangle peak is
    /// kept in thousands.
    /// </summary>
    int maxSetPass;
    int maxDC;
    int maxTriangle;
    
    Unity.Profiling.ProfilerRecorder setPassCallsRecorder;
    Unity.Profiling.ProfilerRecorder drawCallsRecorder;
    Unity.Profiling.ProfilerRecorder trianglesRecorder;
    
    /// <summary>
    /// Running peaks for the overlay sections. Sizes are whole MB after integer division, except
    /// maxAudioSize, which holds raw bytes and is scaled only when formatted.
    /// </summary>
    long maxTotalMem;
    long maxTotalReserver;
    long maxMono;
    long maxLuaMemory;
    long maxGraphicMem;
    int maxABCount;
    int maxABSize;
    int maxAudioCount;
    int maxAudioSize;
    int maxAnimClipCount;
    int maxSpineCount;
    int maxSpriteAtlasCount;
    int maxSpriteAtlasMemSize;
    int maxTextureCount;
    int maxTextureSize;
    int maxMeshCount;
    int maxMeshSize;
    int maxPrefabCount;
    int maxGoCount;
    int maxOtherAssetCount;
    int maxTotalParticleCount;
    int maxActTotalParticleCount;
    
    /// <summary>
    /// Expects a Canvas on this object and a SafeAreaAdpater on it or on a child. Both start
    /// hidden, and Update shows them once display is switched on.
    /// </summary>
    private void OnEnable()
    {
        canvas = GetComponent<Canvas>();
        safeAreaAdpater = GetComponentInChildren<SafeAreaAdpater>();
        canvas.enabled = false;
        safeAreaAdpater.enabled = false;
        timePassed = 0f;
        isProfiling = false;
    }

    /// <summary>
    /// Releases any running profiler recorders so they do not outlive the component.
    /// </summary>
    private void OnDisable()
    {
        TryStopRecording();
    }

    void Update()
    {
        // Nothing is measured or shown until the WebGL device reports initialized; frame counting
        // is paused during that time as well.
        if (!WebGLDevice.IsInitialized())
        {
            return;
        }
        
        // platSetting may still be null on early frames, so the copy is retried each frame until
        // the setting exists.
        if (!isUseShowFpsCalced && null != WebGLChannelAgent.platSetting)
        {
            isUseShowFpsCalced = true;
            isShowfps = WebGLChannelAgent.platSetting.useShowfps;
        }
        
        // When display is off, the overlay is hidden and the recorders are stopped once, on the
        // change; after that every frame returns here.
        if (!isShowfps)
        {
            if (isProfiling)
            {
                TryStopRecording();
                isProfiling = false;
                safeAreaAdpater.enabled = false;
                canvas.enabled = false;
            }
            
            return;
        }

        if (!isProfiling)
        {
            isProfiling = true;
            canvas.enabled = true;
            safeAreaAdpater.enabled = true;
        }
        
        m_FrameCount++;
        timePassed += Time.deltaTime;
        
        // Called every frame, but it starts recorders only on the first call after they were
        // stopped, and only when isUseRecored is set.
        TryStartRecording();

        if (timePassed > fpsMeasuringDelta)
        {
            // Example: 61 frames over 1.02 s gives 59.8, floored to 59. A window closes on the
            // first frame past fpsMeasuringDelta, so it usually runs slightly longer than that.
            m_FPS = (int) System.Math.Floor(m_FrameCount / timePassed);
            timePassed = 0f;
            m_FrameCount = 0;
        }
        
        // Splits GetFrameTime into whole sixties and the remainder, so a frame time of 125 shows
        // as [2.5], followed by the FPS.
        string str = string.Format("[{0}.{1}] {2}", (int)(SrpEngine.Modules.SRPTime.GetFrameTime() / 60f), (int)(SrpEngine.Modules.SRPTime.GetFrameTime()%60f), m_FPS);
        int batteryLevel = SystemInfos.GetBatteryLevel();
        maxBatteryLevel = maxBatteryLevel > batteryLevel ? maxBatteryLevel : batteryLevel;
        
        // 第一次记录
        if (lastCalcBatteryCostTimeStamp == 0 && maxBatteryLevel > batteryLevel)
        {
            // Drain timing starts only at the first drop below the peak. Example: with a peak of
            // 100, seeing 99 at time 120 anchors both the first and the last pair at (120, 99).
            lastCalcBatteryCostTimeStamp = (int)SrpEngine.Modules.SRPTime.GetFrameTime();
            lastCaclBatteryCostLevel = batteryLevel;

            firstCalcBatteryCostTimeStamp = lastCalcBatteryCostTimeStamp;
            firstCaclBatteryCostLevel = batteryLevel;
        }
        
        // Runs only after anchoring and on each further drop. Both divisors are positive because
        // the level only moves down through this branch. Continuing the example, 98 at 300 gives a
        // cost of 180 and an average of 180; 97 at 420 gives a cost of 120, an average of
        // (420-120)/2 = 150, and a minimum of 120.
        if (lastCaclBatteryCostLevel > 0 && batteryLevel < lastCaclBatteryCostLevel)
        {
            caclBatteryCostTime = ((int)SrpEngine.Modules.SRPTime.GetFrameTime() - lastCalcBatteryCostTimeStamp) / (lastCaclBatteryCostLevel - batteryLevel);
            avageBatteryCostTime = ((int)SrpEngine.Modules.SRPTime.GetFrameTime() - firstCalcBatteryCostTimeStamp) / (firstCaclBatteryCostLevel - batteryLevel);
            // Keeps the smallest positive cost; while the minimum is still 0, the current cost is
            // taken as it is.
            minCaclBatteryCostTime =
                minCaclBatteryCostTime > 0 && minCaclBatteryCostTime < caclBatteryCostTime
                    ? minCaclBatteryCostTime
                    : caclBatteryCostTime;

            lastCalcBatteryCostTimeStamp = (int)SrpEngine.Modules.SRPTime.GetFrameTime();
            lastCaclBatteryCostLevel = batteryLevel;
        }

        // Fields: current level / peak level / last per-level time / fastest per-level time /
        // average per-level time.
        string batteryStr = string.Format("{0}/{1}/{2}s/{3}s/{4}s", batteryLevel, maxBatteryLevel, caclBatteryCostTime, minCaclBatteryCostTime, avageBatteryCostTime);

        string performStr = "";
        if (isUseRecored)
        {
            // LastValue is the most recent frame total each recorder holds; the triangle count is
            // divided by 1000 and truncated.
            int setPassCalls = (int)setPassCallsRecorder.LastValue;
            maxSetPass = setPassCalls > maxSetPass ? setPassCalls : maxSetPass;
            int drawCalls = (int)drawCallsRecorder.LastValue;
            maxDC = drawCalls > maxDC ? drawCalls : maxDC;
            int triangles = (int)(trianglesRecorder.LastValue / 1000f);
            maxTriangle = triangles > maxTriangle ? triangles : maxTriangle;
        
            performStr = string.Format("{0}/{1}/{2}/{3}/{4}k/{5}k", setPassCalls, maxSetPass, drawCalls, maxDC, triangles, maxTriangle);
        }

        // From here on, byte sizes are converted with integer division, so each figure is
        // truncated to whole MB (1.9 MB shows as 1). Where two pools are summed, each part is
        // truncated before the addition.
        int curMemMb = SrpEngine.WebGL.WebGLMemory.curMemMb;
        maxTotalMem = curMemMb > maxTotalMem ? curMemMb : maxTotalMem;
        string memStr = string.Format("{0}/{1}/{2}", curMemMb , maxTotalMem, SrpEngine.WebGL.WebGLMemory.curKillLessHpPercent.ToString("0.0"));

        long reseverMemMb = SrpEngine.WebGL.WebGLMemory.reserveMem / 1024L / 1024L;
        maxTotalReserver = reseverMemMb > maxTotalReserver ? reseverMemMb : maxTotalReserver;
        string reserverMemStr = string.Format("{0}/{1}", reseverMemMb, maxTotalReserver);

        int graphicMemMb = SrpEngine.WebGL.WebGLMemory.graphicMem / 1024 / 1024;
        maxGraphicMem = graphicMemMb > maxGraphicMem ? graphicMemMb : maxGraphicMem;
        string graphicMemStr = string.Format("{0}/{1}",  graphicMemMb , maxGraphicMem);

        long monoMem = UnityEngine.Profiling.Profiler.GetMonoUsedSizeLong() / 1024L / 1024L;
        maxMono = monoMem > maxMono ? monoMem : maxMono;
        string monoStr = string.Format("{0}/{1}",  monoMem , maxMono);
        
        Vector2 luaMemInfo = GameRoot.Instance.GetLuaMemoryInfo();
        int luaMem = (int)(luaMemInfo.x / 1024f);
        // This value is not a running maximum: each frame it takes the y component of
        // GetLuaMemoryInfo divided by 1024, while the x component gives the current figure.
        maxLuaMemory = (int)(luaMemInfo.y / 1024f);
        string luaStr = string.Format("{0}/{1}",  luaMem , maxLuaMemory);

        int bytesCacheSize = SrpEngine.WebGL.WebGLSharedBuffers.usingBufferSize / 1024 / 1024;
        int totalBufferSize = SrpEngine.WebGL.WebGLSharedBuffers.totalBufferSize / 1024 / 1024;
        int allocatedFixedSize = SrpEngine.WebGL.WebGLSharedBuffers.allocatedFixedSize / 1024 / 1024;
        int allocatedBufferSize = SrpEngine.WebGL.WebGLSharedBuffers.allocatedSize / 1024 / 1024;
        // Order: allocated, allocated fixed, total buffer, in use.
        string byteCacheStr = string.Format("{0}/{1}/{2}/{3}", allocatedBufferSize, allocatedFixedSize, totalBufferSize, bytesCacheSize);

        float netMem = SrpEngine.WebGL.BaseNetClient.totalTransportSize / 1024f / 1024f;
        string netLoadStr = string.Format("{0}m", netMem.ToString("0.000"));
        
        int downloadMem = SrpEngine.WebGL.WebGLLoadUtility.downloadedAssetBundleSize / 1024 / 1024;
        int totalDownloadMem = SrpEngine.WebGL.WebGLLoadUtility.totalDownloadedAssetBundleSize / 1024 / 1024;
        // Downloaded size and total downloaded size in MB, then the downloaded bundle count and
        // the total download count.
        string downloadMemStr = string.Format("{0}m/{1}m/{2}/{3}", downloadMem, totalDownloadMem, SrpEngine.WebGL.WebGLLoadUtility.downloadedAsstetBundleCount, SrpEngine.WebGL.WebGLLoadUtility.totaDownloadCount);
        
        int totalAbCount = SrpEngine.WebGL.WebGLBundleCache.totalAbCount;
        maxABCount = totalAbCount > maxABCount ? totalAbCount : maxABCount;
        int totalAbMemSize = SrpEngine.WebGL.WebGLBundleCache.totalABMemSize / 1024 / 1024;
        maxABSize = totalAbMemSize > maxABSize ? totalAbMemSize : maxABSize;
        int delayUnloadAbSize = SrpEngine.WebGL.WebGLBundleCache.totalDelayUnloadAbMemSize / 1024 / 1024;
        string abStr = string.Format("{0}/{1}/{2}m/{3}m/{4}m", totalAbCount, maxABCount, totalAbMemSize, maxABSize, delayUnloadAbSize);
        
        // Texture and sprite pools are combined into one texture figure; atlas and mesh pools are
        // reported on their own.
        int totalLoadTextureSize = SrpEngine.WebGL.TexturePools.Instance.GetTotalLoadTextureSize() / 1024 / 1024;
        totalLoadTextureSize += SrpEngine.WebGL.SpritePools.Instance.GetTotalLoadTextureSize() / 1024 / 1024;
        int totalLoadAtlasMemSize = SrpEngine.WebGL.SpriteAtlasPools.Instance.GetTotalLoadTextureSize() / 1024 / 1024;
        int totalLoadMeshSize = SrpEngine.WebGL.MeshPools.Instance.GetTotalLoadMeshSize() / 1024 / 1024;
        string loadAssetStr = string.Format("{0}m/{1}m/{2}m", totalLoadTextureSize, totalLoadAtlasMemSize, totalLoadMeshSize);
        
        int totalAnimCount = SrpEngine.WebGL.AnimationClipPools.Instance.GetClipCount();
        maxAnimClipCount = totalAnimCount > maxAnimClipCount ? totalAnimCount : maxAnimClipCount;
        string animStr = string.Format("{0}/{1}", totalAnimCount, maxAnimClipCount);
        
        int totalSpineCount = SkeletonDataAssetPools.Instance.GetSpineCount();
        maxSpineCount = totalSpineCount > maxSpineCount ? totalSpineCount : maxSpineCount;
        string spineStr = string.Format("{0}/{1}", totalSpineCount, maxSpineCount);

        int rtCount = SrpEngine.RenderTextures.GetTotalRtCount();
        int rtMemSize = SrpEngine.RenderTextures.GetTotalRtSize() / 1024 / 1024;
        string rtStr = string.Format("{0}/{1}m", rtCount, rtMemSize);
        
        // Counts and sizes merge TexturePools with SpritePools, so the atexture peak covers both.
        int totalTextureCount = SrpEngine.WebGL.TexturePools.Instance.GetTextureCount();
        totalTextureCount += SrpEngine.WebGL.SpritePools.Instance.GetSpriteCount();
        maxTextureCount = totalTextureCount > maxTextureCount ? totalTextureCount : maxTextureCount;
        int textureMemSize = SrpEngine.WebGL.TexturePools.Instance.GetTextureSize() / 1024 / 1024;
        textureMemSize += SrpEngine.WebGL.SpritePools.Instance.GetTextureSize() / 1024 / 1024;
        maxTextureSize = textureMemSize > maxTextureSize ? textureMemSize : maxTextureSize;
        string textureStr = string.Format("{0}/{1}/{2}m/{3}m", totalTextureCount, maxTextureCount, textureMemSize, maxTextureSize);
        
        int totalSpriteAtlasCount = SrpEngine.WebGL.SpriteAtlasPools.Instance.GetSpriteAtlasCount();
        maxSpriteAtlasCount = totalSpriteAtlasCount > maxSpriteAtlasCount ? totalSpriteAtlasCount : maxSpriteAtlasCount;
        int totalSpriteAtlasMemSize = SrpEngine.WebGL.SpriteAtlasPools.Instance.GetSpriteAtlasMemSize() / 1024 / 1024;
        maxSpriteAtlasMemSize = totalSpriteAtlasMemSize > maxSpriteAtlasMemSize ? totalSpriteAtlasMemSize : maxSpriteAtlasMemSize;
        string atlasStr = string.Format("{0}/{1}/{2}m/{3}m", totalSpriteAtlasCount, maxSpriteAtlasCount, totalSpriteAtlasMemSize, maxSpriteAtlasMemSize);
        
        int totalUsingMat = SrpEngine.WebGL.MaterialDatas.GetUsingMaterialCount();
        int totalMatCount = SrpEngine.WebGL.MaterialDatas.GetMaterialPoolCount();
        string materialStr = string.Format("{0}/{1}", totalUsingMat, totalMatCount);

        // Mesh totals merge MeshPools and BakeMeshPools before the peak is taken.
        int totalMeshCount = SrpEngine.WebGL.MeshPools.Instance.GetMeshCount();
        totalMeshCount += SrpEngine.WebGL.BakeMeshPools.Instance.GetMeshCount();
        maxMeshCount = totalMeshCount > maxMeshCount ? totalMeshCount : maxMeshCount;
        int totalMeshSize = SrpEngine.WebGL.MeshPools.Instance.GetMeshSize() / 1024 / 1024;
        totalMeshSize += SrpEngine.WebGL.BakeMeshPools.Instance.GetMeshSize() / 1024 / 1024;
        maxMeshSize = totalMeshSize > maxMeshSize ? totalMeshSize : maxMeshSize;
        string meshStr = string.Format("{0}/{1}/{2}m/{3}m", totalMeshCount, maxMeshCount, totalMeshSize, maxMeshSize);
        
        int totalPrefabCount = SrpEngine.WebGL.PrefabPools.Instance.GetPrefabCount();
        maxPrefabCount = totalPrefabCount > maxPrefabCount ? totalPrefabCount : maxPrefabCount;
        string prefabStr = string.Format("{0}/{1}", totalPrefabCount, maxPrefabCount);

        int poolGoCount = SrpEngine.WebGL.GameObjects.goCountInPool;
        int goCount = SrpEngine.WebGL.GameObjects.goCount;
        maxGoCount = goCount > maxGoCount ? goCount : maxGoCount;
        string goStr = string.Format("{0}/{1}/{2}", poolGoCount, goCount, maxGoCount);
        
        // Audio adds the two audio backends together. Whenever WebGLWebAudio reports a positive
        // download count, that count replaces the peak every frame, so the second field then shows
        // downloads rather than a running maximum. Size follows the same rule.
        int audioCount = WebGLWXAudio.totalAudioClipCount + SrpEngine.WebGL.WebGLWebAudio.totalAudioClipCount;
        maxAudioCount = audioCount > maxAudioCount ? audioCount : maxAudioCount;
        if (SrpEngine.WebGL.WebGLWebAudio.totalDownloadAudioClipCount > 0)
        {
            maxAudioCount = SrpEngine.WebGL.WebGLWebAudio.totalDownloadAudioClipCount;
        }

        int badErrorAudioCount = WebGLWXAudio.totalBadErrorAudioClipCount;
        int audioSize = WebGLWXAudio.totalAudioClipSize + SrpEngine.WebGL.WebGLWebAudio.totalAudioClipSize;
        maxAudioSize = audioSize > maxAudioSize ? audioSize : maxAudioSize;
        if (SrpEngine.WebGL.WebGLWebAudio.totalDownloadAudioClipSize > 0)
        {
            maxAudioSize = SrpEngine.WebGL.WebGLWebAudio.totalDownloadAudioClipSize;
        }
        // The current count is recomputed here rather than taken from audioCount; sizes are still
        // in bytes and are scaled to MB with one decimal only at this point.
        string audioStr = string.Format("{0}/{1}/{2}/{3:0.0}m/{4:0.0}m", WebGLWXAudio.totalAudioClipCount + SrpEngine.WebGL.WebGLWebAudio.totalAudioClipCount, maxAudioCount, badErrorAudioCount, audioSize/1024f/1024f, maxAudioSize/1024f/1024f);
        
        int otherAssetCount = SrpEngine.WebGL.AssetLoadPools.assetCount;
        maxOtherAssetCount = otherAssetCount > maxOtherAssetCount ? otherAssetCount : maxOtherAssetCount;
        string otherAssetStr = string.Format("{0}/{1}", otherAssetCount, maxOtherAssetCount);

        int hasDownloadingAssetBundle = SrpEngine.WebGL.WebGLLoadUtility.downloadingCount;
        int hasDownloadedWaitLoadAssetBundle = SrpEngine.WebGL.WebGLAssetPools.totalPoolWaitDownloadCount;
        int hasWaitLoadAssetBundle = SrpEngine.WebGL.WebGLAssetPools.totalPoolWaitLoadCount;
        int waitCreatGoCount = SrpEngine.WebGL.GameObjects.waitCreatCount;
        string waitCountStr = $"{hasDownloadingAssetBundle}/{hasDownloadedWaitLoadAssetBundle}/{hasWaitLoadAssetBundle}/{waitCreatGoCount}";

        string policyStr = $"{SrpEngine.WebGL.WebGLBundleCache.totalABSizeInMemPolicy / 1024 / 1024}m/{SrpEngine.WebGL.WebGLAssetPools.totalAssetMemPolicyCount}/{SrpEngine.WebGL.GameObjects.goMemPolicyCountInPool}";
        
        int stealDownloadMemorySize = SrpEngine.WebGL.WebGLStealDownload.stealDownloadSize / 1024 / 1024;
        string stealDownloadStr =
            $"{SrpEngine.WebGL.WebGLStealDownload.stealDownloadIndex}/{SrpEngine.WebGL.WebGLStealDownload.targetDownloadIndex}/{stealDownloadMemorySize}m/{SrpEngine.WebGL.WebGLStealLoad.stealLoadIndex}/{SrpEngine.WebGL.WebGLStealLoad.targetLoadIndex}/{SrpEngine.WebGL.WebGLDiskCache.GetWaitCount()}";
        
        string storgeStr =
            $"{WebGLPlayerPrefs.totalTimes}/{WebGLPlayerPrefs.totalSize/1024f:0.00}kb";
        
        // IO totals add asset-pool loads, scene loads and bundle downloads, both as call counts
        // and as bytes; the byte sum is truncated to MB when formatted.
        int ioTimes = SrpEngine.WebGL.WebGLAssetPools.totalPoolLoadAssetTimes + SrpEngine.WebGL.SceneLoads.totalLoadTimes + SrpEngine.WebGL.WebGLLoadUtility.totaDownloadCount;
        int ioSize = SrpEngine.WebGL.WebGLAssetPools.totalPoolLoadAssetSize + SrpEngine.WebGL.SceneLoads.totalLoadMeshSize + SrpEngine.WebGL.WebGLLoadUtility.totalDownloadedAssetBundleSize;
        string ioStr = string.Format("{0}/{1}m", ioTimes, ioSize/1024/1024);

        int activeParticle = SrpEngine.Modules.SRPEffect.totalActParticleSystemCount;
        maxActTotalParticleCount = activeParticle > maxActTotalParticleCount ? activeParticle : maxActTotalParticleCount;
        int particle = SrpEngine.Modules.SRPEffect.totalParticleSystemCount;
        maxTotalParticleCount = particle > maxTotalParticleCount ? particle : maxTotalParticleCount;
        
        string particleStr = string.Format("{0}/{1}/{2}/{3}", activeParticle, maxActTotalParticleCount, particle, maxTotalParticleCount);
        
        string screenStr = string.Format("{0}/{1}/{2}/{3}/{4}", SrpEngine.Cameras.mainCameraWidth,
            SrpEngine.Cameras.mainCamerHeight, (int)SrpEngine.Cameras.mainCameraResolution,
            SrpEngine.Cameras.mainCameraFactor, SrpEngine.SystemInfos.GetDevicePixelRatio());

        // Per-tag memory sizes from WebGLMemory, each truncated to MB and joined in tag order
        // ASSET, RENDER_TEX, IO, STORGE, NET, UL, OTHER.
        int assetMemSize = SrpEngine.WebGL.WebGLMemory.GetMemoryTagSize(SrpEngine.WebGL.WebGLMemory.MemoryTag.ASSET) / 1024 / 1024;
        int rtMemTagSize = SrpEngine.WebGL.WebGLMemory.GetMemoryTagSize(SrpEngine.WebGL.WebGLMemory.MemoryTag.RENDER_TEX) / 1024 / 1024;
        int ioMemTagSize = SrpEngine.WebGL.WebGLMemory.GetMemoryTagSize(SrpEngine.WebGL.WebGLMemory.MemoryTag.IO) / 1024 / 1024;
        int stormgeMemTagSize = SrpEngine.WebGL.WebGLMemory.GetMemoryTagSize(SrpEngine.WebGL.WebGLMemory.MemoryTag.STORGE) / 1024 / 1024;
        int netMemTagSize = SrpEngine.WebGL.WebGLMemory.GetMemoryTagSize(SrpEngine.WebGL.WebGLMemory.MemoryTag.NET) / 1024 / 1024;
        int ulMemTagSize = SrpEngine.WebGL.WebGLMemory.GetMemoryTagSize(SrpEngine.WebGL.WebGLMemory.MemoryTag.UL) / 1024 / 1024;
        int otherMemTagSize = SrpEngine.WebGL.WebGLMemory.GetMemoryTagSize(SrpEngine.WebGL.WebGLMemory.MemoryTag.OTHER) / 1024 / 1024;
        string memtagStr = $"{assetMemSize}/{rtMemTagSize}/{ioMemTagSize}/{stormgeMemTagSize}/{netMemTagSize}/{ulMemTagSize}/{otherMemTagSize}";

        int uiTextureCount = SrpEngine.WebGL.UILods.totalTextureCount;
        int uiTextureSize = SrpEngine.WebGL.UILods.totalTextureSize / 1024 / 1024;
        string uiLodStr = $"{uiTextureCount}/{uiTextureSize}m";
        
        int uiStealTotalLoad = SrpEngine.WebGL.UIViewStealLoad.totalStealLoadCount;
        int uiStealLoaded = SrpEngine.WebGL.UIViewStealLoad.stealLoadedCount;
        string uiStealStr = $"{uiStealLoaded}/{uiStealTotalLoad}";

        // The whole overlay is rebuilt as one string each frame. The embedded line breaks split it
        // into five lines, and a label precedes each section.
        text.text = str + ", bl:" + batteryStr + ", dc:" + performStr + ", all:" + memStr + " \nreserve:" + reserverMemStr +
                    " graphic:" + graphicMemStr + ", mono:" + monoStr + ", lua:" + luaStr + ", buffer:" + byteCacheStr +
                    ": net:" + netLoadStr + ", download:" + downloadMemStr + ", ab:" + abStr + ", load:" + loadAssetStr
                    + "\nanim:" + animStr + ", spine:" + spineStr + ", rt:" + rtStr
                    + ", atexture:" + textureStr + ", atlas:" + atlasStr + ", mat:" + materialStr + ", amesh:" + meshStr
                    + ", prefab:" + prefabStr + "\ngo:" + goStr + ",  audio:" + audioStr
                    + ", asset:" + otherAssetStr + ", wait:" + waitCountStr + ", policy:" + policyStr + ", steal:" + stealDownloadStr + ", storge:" + storgeStr + ", io:" + ioStr + "\nparticle:" + particleStr + ", screen:" + screenStr
                    + ", memtag:" + memtagStr + ", uiLod:" + uiLodStr + ", uiSteal:" + uiStealStr;

    }
    
    private void TryStartRecording()
    {
        if (isUseRecored && !isRecordering)
        {
            isRecordering = true;
            // Capacity 1 with SumAllSamplesInFrame keeps only the latest frame total for each
            // counter, which is all that Update reads.
            setPassCallsRecorder = Unity.Profiling.ProfilerRecorder.StartNew(Unity.Profiling.ProfilerCategory.Render, "SetPass Calls Count", 1, Unity.Profiling.ProfilerRecorderOptions.WrapAroundWhenCapacityReached | Unity.Profiling.ProfilerRecorderOptions.SumAllSamplesInFrame);
            drawCallsRecorder = Unity.Profiling.ProfilerRecorder.StartNew(Unity.Profiling.ProfilerCategory.Render, "Draw Calls Count",  1, Unity.Profiling.ProfilerRecorderOptions.WrapAroundWhenCapacityReached | Unity.Profiling.ProfilerRecorderOptions.SumAllSamplesInFrame);
            trianglesRecorder = Unity.Profiling.ProfilerRecorder.StartNew(Unity.Profiling.ProfilerCategory.Render, "Triangles Count",  1, Unity.Profiling.ProfilerRecorderOptions.WrapAroundWhenCapacityReached | Unity.Profiling.ProfilerRecorderOptions.SumAllSamplesInFrame);
        }
    }

    private void TryStopRecording()
    {
        // All three recorders are disposed together because they are always started together.
        // Clearing the flag lets TryStartRecording begin a fresh set later.
        if (isRecordering)
        {
            isRecordering = false;
            setPassCallsRecorder.Dispose();
            drawCallsRecorder.Dispose();
            trianglesRecorder.Dispose();
        }
    }

    /// <summary>
    /// Only the exact string "true" turns display on; any other value, null included, turns it off,
    /// and Update applies the change on its next frame. If this is called before platSetting is
    /// first read, that setting overwrites the value once.
    /// </summary>
    public static void SetSwich(string on)
    {
        Debug.Log(on);
        if (on == "true")
        {
            isShowfps = true;
        }
        else
        {
            isShowfps = false;
        }
    }
}
