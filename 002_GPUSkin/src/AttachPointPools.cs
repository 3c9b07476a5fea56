/*
 * Keeps a pool of attach-point data assets loaded from asset bundles, keyed by bundle name and
 * asset name. Initialize must run first: it sets per-frame load limits and registers the pool with
 * the engine's loader for AnimAttachPointData. Update is then called each frame to move loads
 * forward. Callers load, fetch, reprioritise, cancel and release entries, and OnGameStop destroys
 * the pool. The hook methods at the end are called by the engine on load and unload.
 */
using GPUSkin;
using SrpEngine.WebGL;
using UnityEngine;

public class AttachPointPools : WebGLAssetPools.IAssetPool
{
    static AttachPointPools impl;

    public static AttachPointPools Instance
    {
        get
        {
            if (impl == null)
                impl = new AttachPointPools();
            return impl;
        }
    }

    /// <summary>
    /// Created along with the instance, so it already exists when Initialize configures it.
    /// </summary>
    public WebGLAssetPools pools = new WebGLAssetPools();

    public void Initialize()
    {
        WebGLAssetPools.Setting setting = new WebGLAssetPools.Setting();
        setting.loadRequester = WebGLLoadUtility.LoadRequester.Animation;
        // Per-frame load counts are indexed by load group, so the Sync group gets the largest
        // allowance and Low the smallest.
        setting.maxTotalLoadCountInFrame = 7;
        setting.maxLoadCountInFrames[(int)WebGLAssetPools.LimitCountGroup.Sync] = 8;
        setting.maxLoadCountInFrames[(int)WebGLAssetPools.LimitCountGroup.High] = 5;
        setting.maxLoadCountInFrames[(int)WebGLAssetPools.LimitCountGroup.Middle] = 3;
        setting.maxLoadCountInFrames[(int)WebGLAssetPools.LimitCountGroup.Low] = 1;

        pools.Initialize(typeof(GPUSkin.AnimAttachPointData), setting);
        // Registers the same pools object that was just configured as the handler for
        // AnimAttachPointData.
        SrpEngine.WebGL.AssetLoadPools.AddBuiltinAssetPool(typeof(GPUSkin.AnimAttachPointData), pools);
    }


    public void Update()
    {
        pools.Update();
    }


    public void OnGameStop()
    {
        pools.Destroy();
    }

    public void TryCancleLoadAsset(string bundleName, string assetName)
    {
        pools.TryCancleLoadAsset(bundleName, assetName);
    }

    public AnimAttachPointData TryGetData(string bundleName, string assetName)
    {
        Object obj = pools.TryGetAsset(bundleName, assetName);
        // Gives null when nothing is loaded yet or when the stored object is not
        // AnimAttachPointData.
        return obj as AnimAttachPointData;
    }

    public void ReleaseData(string bundleName, string assetName)
    {
        pools.ReleaseAsset(bundleName, assetName);
    }


    public void TryLoadData(string bundleName, string assetName, WebGLLoadUtility.LoadPriority loadPriority, bool isRetryDownloadAgain)
    {
        pools.TryLoadAsset(bundleName, assetName, loadPriority, isRetryDownloadAgain, WebGLMemory.MemoryTag.Texture);
    }

    public AnimAttachPointData TryGetOrLoadData(string bundleName, string assetName, WebGLLoadUtility.LoadPriority loadPriority, bool isRetryDownloadAgain)
    {
        Object obj = pools.TryGetOrLoadAsset(bundleName, assetName, loadPriority, isRetryDownloadAgain, WebGLMemory.MemoryTag.Texture);
        return obj as AnimAttachPointData;
    }

    public void TryChangeLoadPriority(string bundleName, string assetName, WebGLLoadUtility.LoadPriority loadPriority)
    {
        pools.TryChangeLoadPriority(bundleName, assetName, loadPriority);
    }

    public bool IsLoadClipFail(string bundleName, string assetName)
    {
        return pools.IsLoadAssetFail(bundleName, assetName);
    }


    public void OnLoadAsset(string bundleName, string assetName, AssetBundle assetBundle, Object asset)
    {
    }

    /// <summary>
    /// Always allows unloading, so the pool places no extra hold on its assets.
    /// </summary>
    public bool CanUnloadAsset(string bundleName, string assetName, Object asset)
    {
        return true;
    }

    public void OnUnloadAsset(string bundleName, string assetName, Object asset)
    {
    }

    public int GetCount()
    {
        return pools.assetCount;
    }
}
