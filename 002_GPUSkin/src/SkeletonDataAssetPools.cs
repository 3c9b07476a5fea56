/*
 * Gives one shared pool of Spine SkeletonDataAsset objects, built on WebGLAssetPools. Initialize
 * sets up the pool with this object as its callback handler and registers it as the built-in pool
 * for that type. Update must be called to drive the pool, and OnGameStop destroys it. The other
 * methods forward to the pool and cast results with as. When the pool unloads an asset, the
 * skeleton JSON and, for a single atlas, its atlas file and first material are unloaded too.
 */
using System;
using SrpEngine.WebGL;
using UnityEngine;
using Spine.Unity;

/// <summary>
/// 类似Shader的管理机制
/// </summary>
public class SkeletonDataAssetPools : WebGLAssetPools.IAssetPool
{
    private static SkeletonDataAssetPools impl;
    public static SkeletonDataAssetPools Instance
    {
        get
        {
            // Created on first access.
            if (impl == null)
                impl = new SkeletonDataAssetPools();
            return impl;
        }
    }

    WebGLAssetPools pools = new WebGLAssetPools();

    public void Initialize()
    {
        WebGLAssetPools.Setting setting = new WebGLAssetPools.Setting();
        setting.loadRequester = WebGLLoadUtility.LoadRequester.GameSceneObject;
        setting.assetPool = this;
        pools.Initialize(typeof(SkeletonDataAsset), setting);
        // Registered under the SkeletonDataAsset type so generic loads of that type go through
        // this pool.
        AssetLoadPools.AddBuiltinAssetPool(typeof(SkeletonDataAsset), pools);
    }

    public void Update()
    {
        pools.Update();
    }

    public void OnGameStop()
    {
        pools.Destroy();
    }

    public bool IsExistsSkeleton(string bundleName, string assetName)
    {
        return pools.IsExistsAsset(bundleName, assetName);
    }

    public void TryCancleLoadSkeleton(string bundleName, string assetName)
    {
        pools.TryCancleLoadAsset(bundleName, assetName);
    }

    public SkeletonDataAsset TryGetOrLoadSkeleton(string bundleName, string assetName, WebGLLoadUtility.LoadPriority loadPriority, bool isRetryDownloadAgain)
    {
        // The as cast yields null when the pool has no asset yet or holds another type.
        return pools.TryGetOrLoadAsset(bundleName, assetName, loadPriority, isRetryDownloadAgain) as SkeletonDataAsset;
    }

    public SkeletonDataAsset TryGetSkeleton(string bundleName, string assetName)
    {
        return pools.TryGetAsset(bundleName, assetName) as SkeletonDataAsset;
    }

    public void ReleaseSkeleton(string bundleName, string assetName)
    {
        pools.ReleaseAsset(bundleName, assetName);
    }

    public void TryLoadSkeleton(string bundleName, string assetName, WebGLLoadUtility.LoadPriority loadPriority, bool isRetryDownloadAgain = false)
    {
        pools.TryLoadAsset(bundleName, assetName, loadPriority, isRetryDownloadAgain);
    }

    public int GetSpineCount()
    {
        return pools.assetCount;
    }

    #region    IAssetPool接口实现

    public void OnLoadAsset(string bundleName, string assetName, AssetBundle assetBundle, UnityEngine.Object asset)
    {

    }

    /// <summary>
    /// Returning true lets the pool unload any skeleton asset whenever it decides to.
    /// </summary>
    public bool CanUnloadAsset(string bundleName, string assetName, UnityEngine.Object asset)
    {
        return true;
    }

    public void OnUnloadAsset(string bundleName, string assetName, UnityEngine.Object asset)
    {
        SkeletonDataAsset skeletonAsset = asset as SkeletonDataAsset;
        if (null == skeletonAsset)
        {
            return;
        }

        // The JSON is unloaded before the atlas count is checked, so it is unloaded even when the
        // atlas count is logged as an error.
        Resources.UnloadAsset(skeletonAsset.skeletonJSON);
         
        // Only a single atlas is handled; with zero or several atlases nothing more is unloaded
        // and the count is logged.
        if (skeletonAsset.atlasAssets.Length == 1)
        {
            TextAsset textAsset = skeletonAsset.atlasAssets[0].atlasFile;
            Material atlasMaterial = null;
            // Only the first material is unloaded, so an atlas with two materials keeps its
            // second.
            if (skeletonAsset.atlasAssets[0].materials.Length >= 1)
            {
                atlasMaterial = skeletonAsset.atlasAssets[0].materials[0];
            }

            if (null != textAsset)
            {
                Resources.UnloadAsset(textAsset);
            }
            if (null != atlasMaterial)
            {
                Resources.UnloadAsset(atlasMaterial);
            }
       
        }
        else
        {
            Debug.LogErrorFormat("[SkeletonDataAssetPools]OnUnloadAsset  Error! {0}  {1}", assetName, skeletonAsset.atlasAssets.Length);
        }
    }

    #endregion
}
