/*
 * Loads a skybox's textures and mesh from asset bundles in two phases and applies them to a
 * BackgroundDome. Initialize turns GUIDs into two lists: the sharp list holds the main texture,
 * and the LOD list holds the distant texture and the mesh. A GUID that does not resolve leaves its
 * item out. LoadSkyboxAsset with isUseLod true must run first, because the sharp phase is refused
 * until the state is LoadSucc. Loading is polled: Update calls UpdateLoadSkyAssets, which asks
 * each pool for its item until all have returned an asset, then applies them and fires the
 * callback once. OnDestroy releases only items that reached LoadSucc.
 */
using UnityEngine;
using System.Collections.Generic;
using SrpEngine.WebGL;
using SrpEngine;

public class SceneSkybox
{
    private enum SkyAssetType
    {
        SkyMesh,  //需要加载mesh
        SkyTexture, //需要加载贴图
    }

    public enum LoadState
    {
        None,
        WaitLoad,
        Loading,
        LoadSucc,
    }

    /// <summary>
    /// One asset to fetch: where it lives, which pool loads and releases it, its own load state and
    /// the loaded object.
    /// </summary>
    class LoadAssetItem
    {
        public SkyAssetType assetType = SkyAssetType.SkyMesh;
        public string abName;
        public string assetName;
        public LoadState loadState = LoadState.None;
        public WebGLAssetPools assetPools;
        public Object asset;
    }

    private bool isInitialized = false;

    /// <summary>
    /// 天空球对象
    /// </summary>
    private BackgroundDome backgroundDome;

    private List<LoadAssetItem> loadAssetList = new List<LoadAssetItem>();
    private List<LoadAssetItem> loadLodAssetList = new List<LoadAssetItem>();

    /// <summary>
    /// Shared by both phases; LoadSucc here is what allows the sharp phase to start.
    /// </summary>
    private LoadState loadState = LoadState.None;

    private System.Action<bool> loadCompleteCallback;

    private string unitySceneBundleName;

    private bool isUseLod;

    /// <summary>
    /// 初始化
    /// </summary>
    public void Initialize(SceneOptimize.SkyboxData skyboxData)
    {
        // Without asset bundle mode or a dome, the object stays uninitialized: Update does nothing
        // and LoadSkyboxAsset reports false.
        if (!SystemInfos.GetIsAssetBundle() ||
            null == skyboxData.backgroundDome)
        {
            //此GUID不存在对应的文件或编辑器采用AB模式
            return;
        }

        isInitialized = true;

        backgroundDome = skyboxData.backgroundDome;

        var assetItem = new LoadAssetItem();
        assetItem.assetType = SkyAssetType.SkyTexture;
        assetItem.assetPools = TexturePools.Instance.pools;
        // A GUID that does not resolve leaves this item out of the list rather than adding an item
        // with no path.
        if (WebGLDatabase.GuidToPath(skyboxData.textureGuidStrId, out assetItem.abName, out assetItem.assetName))
        {
            loadAssetList.Add(assetItem);
        }

        //远景图
        var assetItemLod = new LoadAssetItem();
        assetItemLod.assetType = SkyAssetType.SkyTexture;
        assetItemLod.assetPools = TexturePools.Instance.pools;
        if (WebGLDatabase.GuidToPath(skyboxData.textureGuidStrIdLod, out assetItemLod.abName, out assetItemLod.assetName))
        {
            loadLodAssetList.Add(assetItemLod);
        }

        //只有远景模型
        var assetItemMesh = new LoadAssetItem();
        assetItemMesh.assetType = SkyAssetType.SkyMesh;
        assetItemMesh.assetPools = MeshPools.Instance.pools;
        // The mesh goes into the LOD list only, after the distant texture, so in that phase the
        // texture is applied before the mesh.
        if (WebGLDatabase.GuidToPath(skyboxData.meshGuidStrId, out assetItemMesh.abName, out assetItemMesh.assetName))
        {
            loadLodAssetList.Add(assetItemMesh);
        }

        loadState = LoadState.None;
    }

    /// <summary>
    /// 销毁时
    /// </summary>
    public void OnDestroy()
    {
        // A second OnDestroy, or one without Initialize, does nothing.
        if (!isInitialized)
        {
            return;
        }

        isInitialized = false;

        foreach (var assetItem in loadAssetList)
        {
            // Items still waiting or loading are not released, since no asset was taken from the
            // pool for them.
            if (assetItem.loadState != LoadState.LoadSucc)
            {
                continue;
            }
            assetItem.assetPools.ReleaseAsset(assetItem.abName, assetItem.assetName);
        }

        foreach (var assetItem in loadLodAssetList)
        {
            if (assetItem.loadState != LoadState.LoadSucc)
            {
                continue;
            }
            assetItem.assetPools.ReleaseAsset(assetItem.abName, assetItem.assetName);
        }
    }

    public void Update()
    {
        if (!isInitialized)
        {
            return;
        }
        UpdateLoadSkyAssets();
    }

    /// <summary>
    /// 加载天空盒
    /// </summary>
    public void LoadSkyboxAsset(string unitySceneBundleName, bool isUseLod, System.Action<bool> loadCompleteCallback)
    {
        if (!isInitialized)
        {
            //没有初始化，设备不够强悍
            if (null != loadCompleteCallback)
            {
                loadCompleteCallback(false);
            }
            return;
        }

        //如果加载清晰图，判断远景图已加载
        if (!isUseLod && loadState != LoadState.LoadSucc)
        {
            // loadState becomes LoadSucc only when the LOD phase finished or found its list empty.
            Debug.LogErrorFormat("[SceneSkybox] LoadSkyboxAsset失败，清晰图必须在LOD加载完成后才能启动, {0}, {1}", unitySceneBundleName, this.loadState);
            loadCompleteCallback?.Invoke(false);
            return;
        }

        // Stored because UpdateLoadSkyAssets picks the list and priority from it on every later
        // frame.
        this.isUseLod = isUseLod;

        this.unitySceneBundleName = unitySceneBundleName;
        // An empty list is marked LoadSucc anyway so the sharp phase can still start; the
        // callback reports false.
        if ((isUseLod ? loadLodAssetList : loadAssetList).Count <= 0)
        {
            //资源需要重新提取
            Debug.LogErrorFormat("[SceneSkybox] 资源需要重新提取, 否则将影响渲染效果! {0}", unitySceneBundleName);
            this.loadState = LoadState.LoadSucc;
            if (null != loadCompleteCallback)
            {
                loadCompleteCallback(false);
            }
        }
        else
        {
            // The callback is kept only in this branch; the empty-list branch has already answered
            // it.
            this.loadState = LoadState.WaitLoad;
            this.loadCompleteCallback = loadCompleteCallback;
        }
        // Called at once, so when every asset is already in its pool the dome is updated and the
        // callback fires before this method returns.
        UpdateLoadSkyAssets();
    }

    /// <summary>
    /// 加载天空资源
    /// </summary>
    private void UpdateLoadSkyAssets()
    {
        // Only a phase that is waiting or loading is worked on; None and LoadSucc return at once.
        if (loadState != LoadState.WaitLoad &&
            loadState != LoadState.Loading)
        {
            return;
        }

        int loaderSuccCount = 0;
        loadState = LoadState.Loading;

        List<LoadAssetItem> loadList = isUseLod ? loadLodAssetList : loadAssetList;

        // The LOD phase loads at HighPriority, the sharp phase at SceneSky priority.
        WebGLLoadUtility.LoadPriority loadPriority = isUseLod ? WebGLLoadUtility.LoadPriority.HighPriority : WebGLLoadUtility.LoadPriority.SceneSky;

        for (var i = 0; i < loadList.Count; i++)
        {
            var assetItem = loadList[i];
            // Items already at LoadSucc are not requested again but are still counted below.
            if (assetItem.loadState == LoadState.None ||
                assetItem.loadState == LoadState.Loading)
            {
                assetItem.loadState = LoadState.Loading;

                // A null result leaves the item in Loading, so it is requested again on the next
                // Update.
                var loadAsset = assetItem.assetPools.TryGetOrLoadAsset(assetItem.abName, assetItem.assetName, loadPriority, true);
                if (null != loadAsset)
                {
                    assetItem.asset = loadAsset;
                    assetItem.loadState = LoadState.LoadSucc;
                }
            }

            if (assetItem.loadState == LoadState.LoadSucc)
            {
                loaderSuccCount++;
            }
        }

        // An empty list is settled when the load is requested, so it does not get here.
        if (loadList.Count > 0 && loaderSuccCount >= loadList.Count)
        {
            // For a LOD list of two items where one returns this frame and one the next, the count
            // is 1 of 2 and then 2 of 2, and only then is the phase finished.
            loadState = LoadState.LoadSucc;

            ApplySkyboxAssets(loadList);

            if (null != loadCompleteCallback)
            {
                loadCompleteCallback(true);
                // Cleared so the callback fires once per phase even though Update keeps calling
                // in.
                loadCompleteCallback = null;
            }
        }
    }

    private void ApplySkyboxAssets(List<LoadAssetItem> loadList)
    {
        foreach (var assetItem in loadList)
        {
            if (assetItem.assetType == SkyAssetType.SkyMesh)
            {
                // The as cast gives null if the pool returned an object of another type.
                backgroundDome.ChangeMesh(assetItem.asset as Mesh);
            }
            else if (assetItem.assetType == SkyAssetType.SkyTexture)
            {
                backgroundDome.ChangeTexture(assetItem.asset as Texture2D);
            }
        }
    }
}
