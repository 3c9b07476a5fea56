/*
 * Wraps a single WebGLAssetPools configured for AnimationClip behind a lazily created singleton.
 * It forwards load, get, cancel, priority and release calls by bundle and asset name, casting
 * results to AnimationClip. Initialize sets per-frame load limits and registers the pool as the
 * built-in pool for AnimationClip. Update drives the pool and OnGameStop destroys it. Its
 * IAssetPool callbacks do nothing and allow every unload.
 */
namespace SrpEngine.WebGL
{
    using UnityEngine;

    public class AnimationClipPools : WebGLAssetPools.IAssetPool
    {
        private static AnimationClipPools impl;
        public static AnimationClipPools Instance
        {
            get
            {
                if(null == impl)
                {
                    impl = new AnimationClipPools();
                }
                return impl;
            }
        }

        public WebGLAssetPools pools = new WebGLAssetPools();

        public void Initialize()
        {
            WebGLAssetPools.Setting setting = new WebGLAssetPools.Setting();
            setting.loadRequester = WebGLLoadUtility.LoadRequester.AnimationPool;
            // The total and the per-index limits are handed unchanged to WebGLAssetPools, which
            // interprets them.
            setting.maxTotalLoadCountInFrame = 7;
            setting.maxLoadCountInFrames[4] = 8;
            setting.maxLoadCountInFrames[3] = 5;
            setting.maxLoadCountInFrames[2] = 3;
            setting.maxLoadCountInFrames[1] = 1;
            this.pools.Initialize(typeof(AnimationClip), setting);
            // Registration lets AssetLoadPools route AnimationClip loads to this pool.
            AssetLoadPools.AddBuiltinAssetPool(typeof(AnimationClip), this.pools);
        }

        public void Update()
        {
            this.pools.Update();
        }

        public void OnGameStop()
        {
            this.pools.Destroy();
        }

        public void TryCancleLoadAsset(string bundleName, string assetName)
        {
            this.pools.TryCancleLoadAsset(bundleName, assetName);
        }

        public AnimationClip TryGetClip(string bundleName, string assetName)
        {
            // The as cast turns any result that is not an AnimationClip into null, so callers
            // treat it the same as not loaded.
            return this.pools.TryGetAsset(bundleName, assetName) as AnimationClip;
        }

        public void ReleaseClip(string bundleName, string assetName)
        {
            this.pools.ReleaseAsset(bundleName, assetName);
        }

        public void TryLoadClip(string bundleName, string assetName, WebGLLoadUtility.LoadPriority loadPriority, bool isRetryDownloadAgain)
        {
            // Every clip load uses the default memory tag.
            this.pools.TryLoadAsset(bundleName, assetName, loadPriority, isRetryDownloadAgain, WebGLMemory.MemoryTag.Defualt);
        }

        public AnimationClip TryGetOrLoadClip(string bundleName, string assetName, WebGLLoadUtility.LoadPriority loadPriority, bool isRetryDownloadAgain)
        {
            return this.pools.TryGetOrLoadAsset(bundleName, assetName, loadPriority, isRetryDownloadAgain, WebGLMemory.MemoryTag.Defualt) as AnimationClip;
        }

        public void TryChangeLoadPriority(string bundleName, string assetName, WebGLLoadUtility.LoadPriority loadPriority)
        {
            this.pools.TryChangeLoadPriority(bundleName, assetName, loadPriority);
        }

        public bool IsLoadClipFail(string bundleName, string assetName)
        {
            return this.pools.IsLoadAssetFail(bundleName, assetName);
        }

        public void OnLoadAsset(string bundleName, string assetName, AssetBundle assetBundle, Object asset)
        {

        }

        public bool CanUnloadAsset(string bundleName, string assetName, Object asset)
        {
            // Always true, so this pool never vetoes an unload.
            return true;
        }

        public void OnUnloadAsset(string bundleName, string assetName, Object asset)
        {

        }

        public int GetClipCount()
        {
            // Reads the wrapped pool's assetCount.
            return this.pools.assetCount;
        }
    }
}
