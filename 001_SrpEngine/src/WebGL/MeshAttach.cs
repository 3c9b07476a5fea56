/*
 * Swaps meshes into renderers at runtime when assets come from asset bundles. Each MeshItem pairs
 * a Renderer with up to three mesh ids (base, LOD1 and LOD2); the component resolves the chosen id
 * to a bundle and asset name, requests it from MeshPools.Instance, and assigns the result to the
 * renderer. A parallel loadedMeshAssets array holds one pooled MeshLoadedItem per MeshItem index,
 * recording what each slot requested and whether it is still loading. OnEnable and Update call
 * TryGetMesh to start and poll loads. OnDisable, LOD changes and mesh id changes call
 * TryReleaseMesh first, which returns or cancels every request.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

namespace SrpEngine.WebGL
{
    [DisallowMultipleComponent]
    public class MeshAttach : MonoBehaviour
    {
        /// <summary>
        /// One serialized entry per renderer. A LOD id of zero or less means that LOD is absent, so
        /// TryGetMesh falls back to the next lower one and finally to guidStrId.
        /// </summary>
        [System.Serializable]
        public class MeshItem
        {
            public Renderer renderer;

            public int guidStrId;

            public int guidStrIdLod1;

            public int guidStrIdLod2;
        }

        public MeshItem[] meshs = new MeshItem[0];

        public bool isGPUSkin;

        /// <summary>
        /// The numeric values are not in level order: DynamicEnable is 2 and AutoEnableLevel2 is 3,
        /// so compare these by name, not by value.
        /// </summary>
        public enum LodEnableMethod
        {
            AutoEnableLevel0 = 0,
            AutoEnableLevel1 = 1,
            DynamicEnable = 2,
            AutoEnableLevel2 = 3,
        }
        
        public LodEnableMethod lodEnableMethod;

        /// <summary>
        /// Priority used for new load requests. SetLoadPriority pushes a change to loads already in
        /// flight only when the new value is greater.
        /// </summary>
        private WebGLLoadUtility.LoadPriority loadPriority = WebGLLoadUtility.LoadPriority.Normal;

        /// <summary>
        /// Records the bundle and asset requested for meshs[i], so that exactly those names can
        /// later be released, cancelled or reprioritized.
        /// </summary>
        public class MeshLoadedItem
        {
            public string abName;

            public string assetName;

            public LoadState loadState;

            public void Clear()
            {
                abName = string.Empty;
                assetName = string.Empty;
                loadState = LoadState.None;
            }
        }

        public enum LoadState
        {
            None,
            Loading,
            Loaded,
            UnNeedLoad,
        }

        private MeshLoadedItem[] loadedMeshAssets;
        private WebGLMemory.MemoryTag memoryTag;
        private bool isInitialized;
        /// <summary>
        /// Set only by TryDynamicEnable, which returns early unless the method is DynamicEnable, so
        /// for every other method this stays 0.
        /// </summary>
        private int dynamicUseLodLevel;

        /// <summary>
        /// Set by the first TryDynamicEnable call and never cleared by this class, so from then on
        /// Update polls loads for DynamicEnable components too.
        /// </summary>
        private bool isHadDynamicEnable;

        /// <summary>
        /// Shared by all MeshAttach instances. Released items are reset by Clear, so a reused item
        /// starts in LoadState.None with empty names.
        /// </summary>
        private static ObjectPool<MeshLoadedItem> meshLoadedItemPool = new ObjectPool<MeshLoadedItem>(OnMeshLoadedItemRelease);
        private static void OnMeshLoadedItemRelease(MeshLoadedItem meshLoadedItem)
        {
            meshLoadedItem.Clear();
        }

        /// <summary>
        /// Allocates loadedMeshAssets once, sized to meshs at that moment. Its slots stay null
        /// until TryGetMesh fills them from the pool.
        /// </summary>
        private void TryInitialize()
        {
            if (isInitialized)
            {
                return;
            }
            isInitialized = true;
            loadedMeshAssets = new MeshLoadedItem[meshs.Length];
        }

        private void OnEnable()
        {
            TryInitialize();
            // DynamicEnable waits for TryDynamicEnable. The other methods start loading at once
            // with isRetryDownloadAgain set to true, while later polls from Update pass false.
            if (lodEnableMethod != LodEnableMethod.DynamicEnable)
            {
                TryGetMesh(true);
            }
        }

        private void OnDisable()
        {
            TryReleaseMesh();
        }

        private void Update()
        {
            if (!SystemInfos.GetIsAssetBundle())
            {
                return;
            }
            // Polls every frame. Slots still Loading ask MeshPools again until a mesh comes back;
            // Loaded and UnNeedLoad slots are skipped.
            if (lodEnableMethod != LodEnableMethod.DynamicEnable || isHadDynamicEnable)
            {
                TryGetMesh(false);
            }
        }

        public int GetUseLodLevel()
        {
            return dynamicUseLodLevel;
        }

        public void TryDynamicEnable(int lodLevel)
        {
            if (lodEnableMethod != LodEnableMethod.DynamicEnable)
            {
                return;
            }
            // A new level drops the old level's meshes first, so the next TryGetMesh resolves ids
            // for the new level. Calling again with the same level only resumes loading.
            if (dynamicUseLodLevel != lodLevel)
            {
                TryReleaseMesh();
                dynamicUseLodLevel = lodLevel;
            }
            isHadDynamicEnable = true;
            TryInitialize();
            TryGetMesh(false);
        }

        public MeshItem GetMeshItem(Renderer renderer)
        {
            foreach (var item in meshs)
            {
                if (item.renderer == renderer)
                {
                    return item;
                }
            }
            return null;
        }

        public void ChangeRendererUseMeshData(Renderer renderer, int guidStrId, int guidStrIdLod1, int guidStrIdLod2)
        {
            bool isMeshChanged = false;
            for (int i = 0; i < meshs.Length; i++)
            {
                var meshItem = meshs[i];
                if (meshItem.renderer != renderer)
                {
                    continue;
                }
                // Identical ids are skipped, so a call that changes nothing triggers no reload. If
                // any entry changed, every slot is released and requested again, not only the
                // changed one.
                if (meshItem.guidStrId == guidStrId && meshItem.guidStrIdLod1 == guidStrIdLod1 && meshItem.guidStrIdLod2 == guidStrIdLod2)
                {
                    continue;
                }
                meshItem.guidStrId = guidStrId;
                meshItem.guidStrIdLod1 = guidStrIdLod1;
                meshItem.guidStrIdLod2 = guidStrIdLod2;
                isMeshChanged = true;
            }
            if (isMeshChanged)
            {
                TryReleaseMesh();
                TryGetMesh(false);
            }
        }

        /// <summary>
        /// Adds only the bundle of each base mesh id. LOD1 and LOD2 bundles are not collected, and
        /// ids that GuidToPath cannot resolve are skipped.
        /// </summary>
        public void GetAttachABNames(HashSet<string> attachAbNameSet)
        {
            for (int i = 0; i < meshs.Length; i++)
            {
                string abName, assetName;
                if (WebGLDatabase.GuidToPath(meshs[i].guidStrId, out abName, out assetName))
                {
                    attachAbNameSet.Add(abName);
                }
            }
        }

        public bool IsCanRendering()
        {
            if (null == loadedMeshAssets)
            {
                return false;
            }
            bool isAllLoaded = true;//需要全部都加载完成后才让人家渲染
            // UnNeedLoad counts as finished. With an empty meshs array this returns true once
            // initialized; before the first OnEnable or TryDynamicEnable the array is null and the
            // method returns false.
            for (int i = 0; i < loadedMeshAssets.Length; i++)
            {
                var loadedMeshAsset = loadedMeshAssets[i];
                if (null == loadedMeshAsset || LoadState.None == loadedMeshAsset.loadState || LoadState.Loading == loadedMeshAsset.loadState)
                {
                    isAllLoaded = false;
                }
            }
            return isAllLoaded;
        }

        public void SetLoadPriority(WebGLLoadUtility.LoadPriority loadPriority)
        {
            // Only a greater enum value is forwarded to in-flight loads. The stored value is
            // updated either way, so lowering it affects only requests made afterwards.
            if (loadPriority > this.loadPriority)
            {
                TryChangePriority(loadPriority);
            }
            this.loadPriority = loadPriority;
        }

        private void TryChangePriority(WebGLLoadUtility.LoadPriority loadPriority)
        {
            if (null == loadedMeshAssets)
            {
                return;
            }
            for (int i = 0; i < loadedMeshAssets.Length; i++)
            {
                var loadedMeshAsset = loadedMeshAssets[i];
                if (null != loadedMeshAsset && LoadState.Loading == loadedMeshAsset.loadState)
                {
                    MeshPools.Instance.TryChangeLoadPriority(loadedMeshAsset.abName, loadedMeshAsset.assetName, loadPriority);
                }
            }
        }

        public void SetMemoryTag(WebGLMemory.MemoryTag memoryTag)
        {
            this.memoryTag = memoryTag;
        }

        private void TryGetMesh(bool isRetryDownloadAgain)
        {
            if (!SystemInfos.GetIsAssetBundle() || null == loadedMeshAssets)
            {
                return;
            }
            for (int i = 0; i < meshs.Length; i++)
            {
                var loadedMeshAsset = loadedMeshAssets[i];
                if (null == loadedMeshAsset)
                {
                    loadedMeshAsset = meshLoadedItemPool.Get();
                    loadedMeshAssets[i] = loadedMeshAsset;
                }
                if (LoadState.Loaded == loadedMeshAsset.loadState || LoadState.UnNeedLoad == loadedMeshAsset.loadState)
                {
                    continue;
                }
                var meshItem = meshs[i];
                var renderer = meshItem.renderer;
                // Level 3 and above have no mesh. For example, TryDynamicEnable(3) marks every
                // slot UnNeedLoad and clears each renderer's mesh through ApplyMesh(renderer,
                // null).
                if (null == renderer || dynamicUseLodLevel > 2)
                {
                    loadedMeshAsset.loadState = LoadState.UnNeedLoad;
                    ApplyMesh(renderer, null);
                    continue;
                }
                int guid = meshItem.guidStrId;
                // Example with guidStrIdLod2 = 0 and guidStrIdLod1 = 7: at dynamic level 2, or
                // with AutoEnableLevel2, the first test fails and the second picks 7.
                // AutoEnableLevel0 at level 0 keeps guidStrId.
                if (meshItem.guidStrIdLod2 > 0 && (2 == dynamicUseLodLevel || lodEnableMethod == LodEnableMethod.AutoEnableLevel2))
                {
                    guid = meshItem.guidStrIdLod2;
                }
                else if (meshItem.guidStrIdLod1 > 0 && (dynamicUseLodLevel > 0 || lodEnableMethod == LodEnableMethod.AutoEnableLevel1 || lodEnableMethod == LodEnableMethod.AutoEnableLevel2))
                {
                    guid = meshItem.guidStrIdLod1;
                }
                string abName, assetName;
                WebGLDatabase.GuidToPath(guid, out abName, out assetName);
                loadedMeshAsset.abName = abName;
                loadedMeshAsset.assetName = assetName;
                // Names and the Loading state are stored before the request, so TryReleaseMesh can
                // cancel it if the component is released before the mesh arrives.
                loadedMeshAsset.loadState = LoadState.Loading;
                var mesh = MeshPools.Instance.TryGetOrLoadMesh(abName, assetName, loadPriority, isRetryDownloadAgain, memoryTag);
                // No mesh yet: the slot stays Loading, and the next TryGetMesh call asks again
                // with the same names.
                if (null == mesh)
                {
                    continue;
                }
                loadedMeshAsset.loadState = LoadState.Loaded;
                ApplyMesh(renderer, mesh);
            }
        }

        private void TryReleaseMesh()
        {
            if (!SystemInfos.GetIsAssetBundle() || null == loadedMeshAssets)
            {
                return;
            }
            for (int i = 0; i < loadedMeshAssets.Length; i++)
            {
                if (null == loadedMeshAssets[i])
                {
                    continue;
                }
                var loadedMeshAsset = loadedMeshAssets[i];
                // Loaded slots give back their pool reference and Loading slots cancel their
                // request. None and UnNeedLoad slots hold nothing to return.
                if (LoadState.Loaded == loadedMeshAsset.loadState)
                {
                    MeshPools.Instance.ReleaseMesh(loadedMeshAsset.abName, loadedMeshAsset.assetName);
                }
                else if (LoadState.Loading == loadedMeshAsset.loadState)
                {
                    MeshPools.Instance.TryCancleLoadAsset(loadedMeshAsset.abName, loadedMeshAsset.assetName);
                }
                // The state is reset, the item goes back to the shared pool and the slot is
                // nulled, so the next TryGetMesh takes a fresh item and loads again.
                loadedMeshAsset.loadState = LoadState.None;
                meshLoadedItemPool.Release(loadedMeshAsset);
                loadedMeshAssets[i] = null;
            }
        }

        /// <summary>
        /// Writes the mesh, or null, wherever this renderer type keeps it. A MeshRenderer gets it
        /// on both its MeshFilter and its MeshCollider when present. A null renderer is ignored,
        /// and unlisted renderer types only log an error.
        /// </summary>
        private void ApplyMesh(Renderer renderer, Mesh mesh)
        {
            if (null == renderer)
            {
                return;
            }
            if (renderer is SkinnedMeshRenderer)
            {
                (renderer as SkinnedMeshRenderer).sharedMesh = mesh;
            }
            else if (renderer is MeshRenderer)
            {
                var meshFilter = renderer.GetComponent<MeshFilter>();
                if (null != meshFilter)
                {
                    meshFilter.sharedMesh = mesh;
                }
                var meshCollider = renderer.GetComponent<MeshCollider>();
                if (null != meshCollider)
                {
                    meshCollider.sharedMesh = mesh;
                }
            }
            else if (renderer is ParticleSystemRenderer)
            {
                (renderer as ParticleSystemRenderer).mesh = mesh;
            }
            else
            {
                Debug.LogErrorFormat("[MeshAttach] TryGetMesh, 不支持的Renderer类似应该在脚本生成时剔除, {0}, {1}", gameObject.name, renderer.name);
            }
        }
    }
}
