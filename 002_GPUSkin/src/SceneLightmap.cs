/*
 * Loads a scene's lightmap colour and shadow mask textures from asset bundles in two stages and
 * writes them into LightmapSettings. Initialize resolves the id arrays into a full list and a Lod
 * list of bundle and asset names, and LoadLightmaps chooses one of the two lists. Update then
 * polls the texture pool until every entry has a texture, applies the textures and fires the
 * callback once. The full list can only be started after the Lod list has finished, and OnDestroy
 * releases the textures that finished loading.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SceneLightmap
{
    public enum LoadState
    {
        None,
        WaitLoad,
        Loading,
        LoadSucc,
    }

    /// <summary>
    /// lightmapIndex is the position in the source id array, kept even when earlier ids fail to
    /// resolve, and selects the LightmapSettings entry to fill.
    /// </summary>
    private class LoadItem
    {
        public string abName;
        public string assetName;
        public LoadState loadState;
        public int lightmapIndex;
        public Texture2D texture;
        public bool isShadowMask;
    }

    private bool isInitialized;
    private List<LoadItem> loadAssetList = new List<LoadItem>();
    private List<LoadItem> loadLodAssetList = new List<LoadItem>();
    /// <summary>
    /// Overall state of the current list: WaitLoad after LoadLightmaps, Loading while polling, and
    /// LoadSucc once applied.
    /// </summary>
    private LoadState loadState;
    private Action<bool> loadCompleteCallback;
    private bool isUseLod;
    private string unitySceneBundleName;

    /// <summary>
    /// Does nothing outside asset bundle mode or when either lightmap array is null, leaving the
    /// object uninitialised so LoadLightmaps reports false. Ids that do not resolve are skipped.
    /// Shadow masks join the same lists with isShadowMask set, but only when the full shadow mask
    /// array is non-empty; the Lod shadow mask array is optional.
    /// </summary>
    public void Initialize(int[] lightmapGuidStrIds, int[] lightmapGuidStrIdsLod, int[] shadowMaskGuidStrIds, int[] shadowMaskGuidStrIdsLod)
    {
        if (!SrpEngine.SystemInfos.GetIsAssetBundle() || lightmapGuidStrIds == null || lightmapGuidStrIdsLod == null)
            return;
        if (lightmapGuidStrIds.Length >= 2)
        {
            Debug.LogErrorFormat("[SceneLightmap] {0}", "通知道美术处理成了一张光照贴图");
        }
        isInitialized = true;
        for (int index = 0; index < lightmapGuidStrIds.Length; ++index)
        {
            if (SrpEngine.WebGL.WebGLDatabase.GuidToPath(lightmapGuidStrIds[index], out var ab, out var asset))
            {
                var item = new LoadItem();
                item.abName = ab;
                item.assetName = asset;
                item.lightmapIndex = index;
                item.loadState = LoadState.None;
                item.isShadowMask = false;
                loadAssetList.Add(item);
            }
        }
        for (int index = 0; index < lightmapGuidStrIdsLod.Length; ++index)
        {
            if (SrpEngine.WebGL.WebGLDatabase.GuidToPath(lightmapGuidStrIdsLod[index], out var ab, out var asset))
            {
                var item = new LoadItem();
                item.abName = ab;
                item.assetName = asset;
                item.lightmapIndex = index;
                item.loadState = LoadState.None;
                item.isShadowMask = false;
                loadLodAssetList.Add(item);
            }
        }

        if(shadowMaskGuidStrIds != null && shadowMaskGuidStrIds.Length > 0)
        {
            for (int index = 0; index < shadowMaskGuidStrIds.Length; ++index)
            {
                if (SrpEngine.WebGL.WebGLDatabase.GuidToPath(shadowMaskGuidStrIds[index], out var ab, out var asset))
                {
                    var item = new LoadItem();
                    item.abName = ab;
                    item.assetName = asset;
                    item.lightmapIndex = index;
                    item.loadState = LoadState.None;
                    item.isShadowMask = true;
                    loadAssetList.Add(item);
                }
            }
            for (int index = 0; shadowMaskGuidStrIdsLod != null && index < shadowMaskGuidStrIdsLod.Length; ++index)
            {
                if (SrpEngine.WebGL.WebGLDatabase.GuidToPath(shadowMaskGuidStrIdsLod[index], out var ab, out var asset))
                {
                    var item = new LoadItem();
                    item.abName = ab;
                    item.assetName = asset;
                    item.lightmapIndex = index;
                    item.loadState = LoadState.None;
                    item.isShadowMask = true;
                    loadLodAssetList.Add(item);
                }
            }
        }
        loadState = LoadState.None;
    }

    /// <summary>
    /// Only entries that reached LoadSucc are released; both lists are checked because either may
    /// have been loaded.
    /// </summary>
    public void OnDestroy()
    {
        if (!isInitialized)
        {
            return;
        }
        isInitialized = false;
        foreach (var item in loadAssetList)
        {
            if (item.loadState == LoadState.LoadSucc)
            {
                SrpEngine.WebGL.TexturePools.Instance.ReleaseTexture(item.abName, item.assetName);
            }
        }
        foreach (var item in loadLodAssetList)
        {
            if (item.loadState == LoadState.LoadSucc)
            {
                SrpEngine.WebGL.TexturePools.Instance.ReleaseTexture(item.abName, item.assetName);
            }
        }
    }

    public void Update()
    {
        if (!isInitialized)
        {
            return;
        }
        UpdateLoadLightmaps();
    }

    public void LoadLightmaps(string unitySceneBundleName, bool isUseLod, Action<bool> loadCompleteCallback)
    {
        if (!isInitialized)
        {
            loadCompleteCallback?.Invoke(false);
            return;
        }

        // The full-resolution list requires an earlier Lod load to have reached LoadSucc.
        if (!isUseLod && loadState != LoadState.LoadSucc)
        {
            Debug.LogErrorFormat("[SceneLightmap] LoadLightmaps失败，清晰图必须在LOD加载完成后才能启动, {0}, {1}", unitySceneBundleName, loadState);
            loadCompleteCallback?.Invoke(false);
            return;
        }
        this.isUseLod = isUseLod;
        this.unitySceneBundleName = unitySceneBundleName;

        // An empty Lod list is marked LoadSucc at once while reporting false, so the full list can
        // still be started afterwards.
        if (isUseLod && (loadLodAssetList.Count <= 0))
        {
            Debug.LogErrorFormat("[SceneLightmap] 资源需要重新提取, 否则将影响渲染效果! {0}", unitySceneBundleName);
            this.loadState = LoadState.LoadSucc;
            loadCompleteCallback?.Invoke(false);
        }
        else
        {
            this.loadState = LoadState.WaitLoad;
            // A callback stored by an earlier call is replaced here.
            this.loadCompleteCallback = loadCompleteCallback;
        }

        // Polls once immediately, so textures already in the pool can complete within this call.
        UpdateLoadLightmaps();
    }

    /// <summary>
    /// Requests every entry not yet loaded on each call; a null from the pool leaves the entry
    /// Loading for the next Update. With two entries where only the first returns a texture, the
    /// count is 1 of 2 and polling continues. An empty list completes at once because 0 &gt;= 0.
    /// </summary>
    private void UpdateLoadLightmaps()
    {
        if ((loadState != LoadState.WaitLoad) && (loadState != LoadState.Loading))
        {
            return;
        }
        int loadSuccCount = 0;
        loadState = LoadState.Loading;
        var loadList = isUseLod ? loadLodAssetList : loadAssetList;
        // Lod textures load at High priority and the full set at Middle.
        var loadPriority = isUseLod ? SrpEngine.WebGL.WebGLLoadUtility.LoadPriority.High : SrpEngine.WebGL.WebGLLoadUtility.LoadPriority.Middle;
        for (int index = 0; index < loadList.Count; ++index)
        {
            var item = loadList[index];
            if ((item.loadState == LoadState.None) || (item.loadState == LoadState.Loading))
            {
                item.loadState = LoadState.Loading;
                var texture = SrpEngine.WebGL.TexturePools.Instance.TryGetOrLoadTexture(
                    item.abName,
                    item.assetName,
                    loadPriority,
                    true,
                    SrpEngine.WebGL.WebGLMemory.MemoryTag.Scene) as Texture2D;
                if (null != texture)
                {
                    item.texture = texture;
                    item.loadState = LoadState.LoadSucc;
                }
            }
            if (item.loadState == LoadState.LoadSucc)
            {
                ++loadSuccCount;
            }
        }
        // The callback is cleared after firing, and later polls return early because the state is
        // LoadSucc, so it fires once per load.
        if (loadSuccCount >= loadList.Count)
        {
            loadState = LoadState.LoadSucc;
            ApplyLightmaps(loadList);
            if (null != loadCompleteCallback)
            {
                loadCompleteCallback.Invoke(true);
                loadCompleteCallback = null;
            }
        }
    }

    /// <summary>
    /// Entries whose index is beyond the scene's current lightmap count are skipped with an error,
    /// so the scene must already hold enough lightmap entries. The array is assigned back after the
    /// edits so the changed textures are applied.
    /// </summary>
    private void ApplyLightmaps(List<LoadItem> loadList)
    {
        var lightmaps = LightmapSettings.lightmaps;
        foreach(var loadItem in loadList)
        {
            if (loadItem.lightmapIndex < 0 || loadItem.lightmapIndex >= lightmaps.Length)
            {
                Debug.LogErrorFormat("[SceneLightmap] ApplyLightmaps失败，请重新提取场景光照贴图数据, {0}", unitySceneBundleName);
                continue;
            }
            if (loadItem.isShadowMask)
            {
                lightmaps[loadItem.lightmapIndex].shadowMask = loadItem.texture;
            }
            else
            {
                lightmaps[loadItem.lightmapIndex].lightmapColor = loadItem.texture;
            }

        }
        LightmapSettings.lightmaps = lightmaps;
    }
}
