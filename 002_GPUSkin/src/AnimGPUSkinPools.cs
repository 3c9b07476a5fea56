/*
 * Forwards animation texture requests to the engine's shared texture pool and keeps no state of
 * its own. Callers use a bundle name and asset name pair as the key to start or reprioritise a
 * load, poll for the loaded texture, check for failure, cancel, and release it when done.
 */
using GPUSkin;
using SrpEngine.WebGL;
using UnityEngine;

public class AnimGPUSkinPools
{
    static AnimGPUSkinPools impl;

    /// <summary>
    /// Read again on every call, so each method goes to whichever TexturePools instance is current
    /// at that moment.
    /// </summary>
    SrpEngine.WebGL.TexturePools pools { get { return SrpEngine.WebGL.TexturePools.Instance; } }
    
    
    /// <summary>
    /// Created on first access and then reused for the rest of the run.
    /// </summary>
    public static AnimGPUSkinPools Instance
    {
        get
        {
            if (impl == null)
                impl = new AnimGPUSkinPools();
            return impl;
        }
    }
    
    
    
    public void TryCancleLoadAsset(string bundleName, string assetName)
    {
             pools.TryCancleLoadTexture(bundleName, assetName);
    }


    /// <summary>
    /// A null result, meaning the texture is not loaded yet, passes through the cast unchanged.
    /// </summary>
    public Texture TryGetData(string bundleName, string assetName)
    {
        return (Texture)pools.TryGetTexture(bundleName, assetName);
    }

    public void ReleaseClip(string bundleName, string assetName)
    {
        pools.ReleaseTexture(bundleName, assetName);
    }


    public void TryLoadClip(string bundleName, string assetName, WebGLLoadUtility.LoadPriority loadPriority, bool isRetryDownloadAgain)
    {
        pools.TryLoadTexture(bundleName, assetName, loadPriority, isRetryDownloadAgain, WebGLMemory.MemoryTag.Animtion);
    }

    public Texture TryGetOrLoadClip(string bundleName, string assetName, WebGLLoadUtility.LoadPriority loadPriority, bool isRetryDownloadAgain)
    {
        return (Texture)pools.TryGetOrLoadTexture(bundleName, assetName, loadPriority, isRetryDownloadAgain, WebGLMemory.MemoryTag.Animtion);
    }
    
    public void TryChangeLoadPriority(string bundleName, string assetName, WebGLLoadUtility.LoadPriority loadPriority)
    {
        pools.TryChangeLoadPriority(bundleName, assetName, loadPriority);
    }

    public bool IsLoadClipFail(string bundleName, string assetName)
    {
        return pools.IsLoadTextureFail(bundleName, assetName);
    }
}
