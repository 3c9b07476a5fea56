/*
 * Assigns shared materials to a scene's culled mesh renderers from per-renderer material ids, then
 * drives texture loading for those materials in two phases through a MaterialAttach.
 * InitializeMeshRenderers must run first: it pairs each mesh filter with an id by index and groups
 * renderers that share a material under one MaterialItem. StartLoadMaterial with isUseLod true
 * loads low-detail textures and reports through its callback once they can render. Only after that
 * phase reaches LoadSucc may it be called with false; Update then works through a queue of
 * per-material loads that TryLoadMaterial adds to and TryCancelLoadMaterial withdraws from.
 * OnDestroy releases the shared materials taken from MaterialDatas.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using SrpEngine.WebGL;
using Unity.Mathematics;
using UnityEngine;

public class SceneMaterialLoader
{
    /// <summary>
    /// Set once a MaterialAttach is supplied; it blocks a second initialization and gates
    /// StartLoadMaterial and Update.
    /// </summary>
    private bool isInitialized = false;
    private MaterialAttach materialAttach = null;
    /// <summary>
    /// Cleared before it is invoked, so each start reports at most once.
    /// </summary>
    private Action<bool> loadCompleteCallback = null;

    public bool InitializeMeshRenderers(SceneCullingModels cullingModels, string bundleDirName, MaterialAttach materialAttach)
    {
        if (isInitialized)
            return false;

        if (null == materialAttach)
        {
            Debug.LogErrorFormat("[SceneMaterialLoader] InitializeMeshRenderers 失败，没有挂载MaterialAttach.   {0}", bundleDirName);
            return false;
        }

        this.materialAttach = materialAttach;
        isInitialized = true;
        
        var materialIds = cullingModels.materialIds;
        if (null == materialIds || materialIds.Length == 0)
        {
            Debug.LogErrorFormat("[SceneMaterialLoader] InitializeMeshRenderers 失败，请开启materialLod功能, {0}", bundleDirName);
            return false;
        }
        
        this.materialAttach = materialAttach;
        lodLoadState = LoadState.None;

        // Filters and materialIds are matched by position, so the counts must agree; for example
        // 10 filters with 9 ids logs an error and returns false.
        List<MeshFilter> meshFilters = ListPool<MeshFilter>.Get();
        cullingModels.GetCullingMeshFilters(meshFilters);
        if (meshFilters.Count != materialIds.Length)
        {
            Debug.LogErrorFormat("[SceneMaterialLoader] InitializeMeshLoad Error!数量不一致，需要重新生成, {0} {1}, {2}", bundleDirName, meshFilters.Count, materialIds.Length);
            ListPool<MeshFilter>.Release(meshFilters);
            return false;
        }

        Dictionary<Material, MaterialItem> materialDic = new Dictionary<Material, MaterialItem>();
        for (var i = 0; i < meshFilters.Count; i++)
        {
            var meshRenderer = meshFilters[i].GetComponent<MeshRenderer>();
            var materialId = materialIds[i];
            // Id 0 means no material: the renderer is cleared and left out of rendererMaterialDic,
            // so TryLoadMaterial ignores it.
            if (materialId == 0)
            {
                meshRenderer.sharedMaterial = null;
                continue;
            }
            
            var sharedMaterial = MaterialDatas.GetSharedMaterial(materialId);
            meshRenderer.sharedMaterial = sharedMaterial;
            
            // Renderers that share a material share one MaterialItem, so its load state and
            // waiting render items are tracked once per material.
            if (!materialDic.TryGetValue(sharedMaterial, out MaterialItem item))
            {
                item = new MaterialItem();
                materialDic.Add(sharedMaterial, item);   
            }
            item.material = sharedMaterial;
            // Dictionary.Add throws if the same renderer is listed twice.
            rendererMaterialDic.Add(meshRenderer, item);
        }
        ListPool<MeshFilter>.Release(meshFilters);
        // Tells OnDestroy that ids were taken through GetSharedMaterial and must be released.
        isSharedMaterialCreated = true;
        return true;
    }

    /// <summary>
    /// Used both for each MaterialItem and for the lod phase as a whole.
    /// </summary>
    public enum LoadState
    {
        None,
        WaitLoad,
        Loading,
        LoadBeCancel,
        LoadFail,
        LoadSucc
    }

    /// <summary>
    /// Per-material load record; highPriority only ever moves from false to true, and
    /// cullingRenderItems holds the render items waiting on this material.
    /// </summary>
    public class MaterialItem
    {
        public Material material;
        public LoadState loadState;
        public bool highPriority;
        public HashSet<SceneCullingModels.CullingItem.CullingRenderItem> cullingRenderItems = new();
    }

    private Dictionary<Renderer, MaterialItem> rendererMaterialDic = new Dictionary<Renderer, MaterialItem>();
    /// <summary>
    /// Queue drained by UpdateLoading; UpdateLodLoading also walks it to release render items that
    /// were waiting when the lod phase finished.
    /// </summary>
    private LinkedList<MaterialItem> waitLoadMaterialList = new LinkedList<MaterialItem>();
    /// <summary>
    /// Materials given lod textures, polled until each can render.
    /// </summary>
    private List<Material> wailLoadLodMaterialList = new List<Material>();
    private LoadState lodLoadState = LoadState.None;
    private bool isUseLod;
    private bool isSharedMaterialCreated = false;
    private string unitySceneBundleName = string.Empty;


    public void OnDestroy(SceneCullingModels cullingModels)
    {
        isInitialized = false;
        loadCompleteCallback = null;
        if (isSharedMaterialCreated)
        {
            isSharedMaterialCreated = false;
            // Releases once per entry, zero ids and repeated ids included.
            foreach (var materialId in cullingModels.materialIds)
            {
                MaterialDatas.ReleaseSharedMaterial(materialId);
            }
        }
    }

    /// <param name="isUseLod">使用Lod贴图已经加载完成，才能关掉这个，不然不允许加载高清图片</param>
    public void StartLoadMaterial(string unitySceneBundleName, bool isUseLod, Action<bool> loadCompleteCallback)
    {
        if (!isInitialized)
        {
            loadCompleteCallback?.Invoke(false);
            return;
        }
        
        // High-detail loading is refused until an earlier lod pass has reached LoadSucc.
        if (!isUseLod && lodLoadState != LoadState.LoadSucc)
        {
            Debug.LogErrorFormat("[SceneMaterialLoader] LoadMaterials失败，清晰图必须在LOD加载完成后才能启动");
            loadCompleteCallback?.Invoke(false);
            return;
        }

        this.isUseLod = isUseLod;
        this.unitySceneBundleName = unitySceneBundleName;
        this.loadCompleteCallback = loadCompleteCallback;

        // Only the first lod start leaves None; a later start after LoadSucc goes straight to the
        // completion callback below.
        if (this.isUseLod && lodLoadState == LoadState.None)
            lodLoadState = LoadState.WaitLoad;
        
        TryCheckVaildLodMateralAttach();
        
        // Running both steps now lets an already finished lod phase report within this call.
        UpdateLodLoading();
        UpdateLodLoadComplete();
    }
    
    /// <summary>
    /// Checks that every texture guid, and each positive lod1 guid, resolves to a path. On any
    /// failure the lod phase is marked LoadSucc so high-detail loading may still start, and the
    /// callback receives false; it is nulled first, so the later UpdateLodLoadComplete does not
    /// fire it again.
    /// </summary>
    private void TryCheckVaildLodMateralAttach()
    {
        if (!isUseLod)
            return;
        bool isDirty = false;
        foreach (var mapping in materialAttach.materials)
        foreach (var item in mapping.properties)
        {
            if (!WebGLDatabase.GuidToPath(item.assetGuidStrId, out string resGuid, out string resPath))
            {
                isDirty = true;
                continue;
            }

            if (item.assetGuidStrIdLod1 > 0 && !WebGLDatabase.GuidToPath(item.assetGuidStrIdLod1, out resGuid, out resPath))
            {
                isDirty = true;
                continue;
            }
        }

        if (isDirty)
        {
            Debug.LogErrorFormat("[SceneMaterialLoader] 资源需要重新提取, 否则将影响渲染效果! {0}", unitySceneBundleName);
            lodLoadState = LoadState.LoadSucc;
            Action<bool> temp = loadCompleteCallback;
            loadCompleteCallback = null;
            temp?.Invoke(false);
        }
    }

    /// <summary>
    /// Materials already loaded are marked renderable at once. Otherwise the material is queued and
    /// this render item waits on it; if the lod phase is done, the item may render with lod
    /// textures meanwhile.
    /// </summary>
    public void TryLoadMaterial(SceneCullingModels.CullingItem.CullingRenderItem rendererItem)
    {
        Renderer renderer = rendererItem.renderer;
        if (renderer == null)
            return;

        if (!rendererMaterialDic.TryGetValue(renderer, out MaterialItem matItem))
            return;
        
        if (matItem.material == null)
            return;

        if (matItem.loadState == LoadState.LoadSucc)
        {
            rendererItem.SetIsMaterialCanRendering(true);
            return;
        }
        
        if (lodLoadState == LoadState.LoadSucc)
        {
            rendererItem.SetIsMaterialCanRendering(true); 
        }
        
        // A renderer whose renderingLayerMask has the 32768 bit set makes its material high
        // priority for UpdateLoading.
        bool isHighPriority = (renderer.renderingLayerMask & 32768) != 0;
        if (!matItem.highPriority && isHighPriority)
        {
            matItem.highPriority = isHighPriority;
        }
            
        // A cancelled material is queued again when a render item asks for it once more.
        if (matItem.loadState == LoadState.None || matItem.loadState == LoadState.LoadBeCancel)
        {
            matItem.loadState = LoadState.WaitLoad;
            waitLoadMaterialList.AddLast(matItem);
        }

        if (matItem.loadState == LoadState.WaitLoad || matItem.loadState == LoadState.Loading)
        {
            matItem.cullingRenderItems.Add(rendererItem);
        }
    }

    /// <summary>
    /// When the last waiting render item withdraws, the material is marked LoadBeCancel and
    /// UpdateLoading drops it from the queue.
    /// </summary>
    public void TryCancelLoadMaterial(SceneCullingModels.CullingItem.CullingRenderItem rendererItem)
    {
        Renderer renderer = rendererItem.renderer;
        if (renderer == null)
            return;

        if (!rendererMaterialDic.TryGetValue(renderer, out MaterialItem matItem))
            return;
        
        if (matItem.loadState == LoadState.WaitLoad || matItem.loadState == LoadState.Loading)
        {
            matItem.cullingRenderItems.Remove(rendererItem);
            
            if (matItem.cullingRenderItems.Count <= 0)
            {
                matItem.loadState = LoadState.LoadBeCancel;
            }
        }
    }

    public void Update()
    {
        if (!isInitialized)
            return;
        // Lod mode only polls the lod phase; otherwise two passes run, high-priority materials
        // first, then all remaining.
        if (isUseLod)
        {
            UpdateLodLoading();
            UpdateLodLoadComplete();
        }
        else
        {
            UpdateLoading(true);
            UpdateLoading(false);

        }
    }

    /// <summary>
    /// On the first call after WaitLoad, a material is picked only if every texture property has a
    /// lod1 guid whose resolved guid contains "env_textures_lod1"; with 3 properties and 2 matches
    /// it is skipped. Later calls poll the picked materials.
    /// </summary>
    private void UpdateLodLoading()
    {
        if (lodLoadState == LoadState.WaitLoad)
        {
            lodLoadState = LoadState.Loading;
            materialAttach.SetLoadPriority(WebGLLoadUtility.LoadPriority.Scene3);
                
            foreach (var mapping in materialAttach.materials)
            {
                int matchCount = 0;
                foreach (var item in mapping.properties)
                {
                    if (item.assetGuidStrIdLod1 > 0 && WebGLDatabase.GuidToPath(item.assetGuidStrIdLod1, out string resGuid, out string path) && resGuid.Contains("env_textures_lod1"))
                    {
                        matchCount++;
                    }
                }

                if (matchCount > 0 && matchCount == mapping.properties.Length)
                {
                    wailLoadLodMaterialList.Add(mapping.material);
                    materialAttach.EnableMaterial(mapping.material, MaterialAttach.EnableTriggerFlag.LoadingBlackHoleMap, true);
                }
            }
        }

        if (lodLoadState == LoadState.Loading)
        {
            bool isAllResLoad = true;
            foreach (var material in wailLoadLodMaterialList)
            {
                if (!materialAttach.IsMaterialCanRendering(material))
                    isAllResLoad = false;
            }

            // Once all picked materials can render, every render item already waiting in the queue
            // is allowed to render.
            if (isAllResLoad)
            {
                wailLoadLodMaterialList.Clear();
                lodLoadState = LoadState.LoadSucc;
                foreach (var matItem in waitLoadMaterialList)
                {
                    foreach (var renderItem in matItem.cullingRenderItems)
                    {
                        renderItem.SetIsMaterialCanRendering(true);
                    } 
                }
            }
        }
    }

    /// <summary>
    /// Fires the pending callback once, with true, when the lod phase has reached LoadSucc.
    /// </summary>
    private void UpdateLodLoadComplete()
    {
        if (null != loadCompleteCallback && lodLoadState == LoadState.LoadSucc)
        {
            var temp = loadCompleteCallback;
            loadCompleteCallback = null;
            temp.Invoke(true);
        }
    }

    private void UpdateLoading(bool isOnlyHighPriority)
    {
        // The next node is read before any removal, so removing the current node does not break
        // the walk.
        LinkedListNode<MaterialItem> node = waitLoadMaterialList.First;
        while (node != null)
        {
            var matItem = node.Value;
            var tempNode = node;
            node = node.Next;
            
            // In the high-priority pass, other materials stay queued for the second pass.
            if (isOnlyHighPriority && !matItem.highPriority)
                continue;
            
            if (matItem.loadState == LoadState.LoadBeCancel || matItem.loadState == LoadState.LoadSucc)
            {
                waitLoadMaterialList.Remove(tempNode);
                continue;
            }

            // The material's textures are requested at Scene4 priority under the texture memory
            // tag by disabling and then re-enabling it on the attach with false.
            if (matItem.loadState == LoadState.WaitLoad)
            {
                matItem.loadState = LoadState.Loading;
                materialAttach.SetLoadPriority(WebGLLoadUtility.LoadPriority.Scene4);
                materialAttach.SetMemoryTag(WebGLMemory.MemoryTag.Texture);
                materialAttach.DisableMaterial(matItem.material, MaterialAttach.EnableTriggerFlag.LoadingBlackHoleMap);
                materialAttach.EnableMaterial(matItem.material, MaterialAttach.EnableTriggerFlag.LoadingBlackHoleMap, false);
            }

            // A material that has just started loading is marked LoadSucc and removed in the same
            // pass; this method does not poll IsMaterialCanRendering.
            if (matItem.loadState == LoadState.Loading)
            {
                matItem.loadState = LoadState.LoadSucc;
                waitLoadMaterialList.Remove(tempNode);
            }        
        }
    }

}
