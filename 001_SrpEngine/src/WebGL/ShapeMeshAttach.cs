/*
 * Removes the meshes from registered particle-system shapes and instead fetches them on demand
 * through MeshPools while the component is enabled, but only when running from asset bundles.
 * TryInitialize runs once, on the first enable: it clears each shape's mesh and resolves each id
 * to a bundle and asset name stored in a pooled record. While the component is enabled, TryGetMesh
 * runs on enable and every Update until each record reaches Loaded and its mesh has been applied.
 * OnDisable releases loaded meshes or cancels pending loads and resets the records to None, and
 * OnDestroy returns the records to the shared pool.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace SrpEngine.WebGL
{
    [DisallowMultipleComponent]
    public class ShapeMeshAttach : MonoBehaviour
    {
        [Serializable]
        public class ShapeMeshItem
        {
            public ParticleSystem particleSystem = null;
            /// <summary>
            /// Passed to WebGLDatabase.GuidToPath to find the bundle and asset. An entry that
            /// cannot be resolved keeps its shape disabled and never loads.
            /// </summary>
            public int guidStrId = 0;
        }

        public ShapeMeshItem[] meshs = new ShapeMeshItem[0];

        private enum LoadState
        {
            None,
            Loading,
            Loaded,
        }
        private class MeshLoadedItem
        {
            public ParticleSystem particleSystem;
            public string abName;
            public string assetName;
            public LoadState loadState;
            public void Clear()
            {
                particleSystem = null;
                abName = string.Empty;
                assetName = string.Empty;
                loadState = LoadState.None;
            }
        }
        /// <summary>
        /// Shared by every instance. The lambda passed in calls Clear, which resets a record's
        /// fields.
        /// </summary>
        private static ObjectPool<MeshLoadedItem> meshLoadedItemPool = new ObjectPool<MeshLoadedItem>((l)=>{ l.Clear(); });

        /// <summary>
        /// Stays null until TryInitialize runs, which is why TryChangePriority checks for null.
        /// </summary>
        private List<MeshLoadedItem> loadedMeshAssets;
        private WebGLLoadUtility.LoadPriority loadPriority = WebGLLoadUtility.LoadPriority.Normal; 
        private bool isInitialized = false; // 分解注册信息只做一次
        private void TryInitialize()
        {
            if (isInitialized)
            {
                return;
            }
            // Set before the bundle check, so outside bundle mode the list stays empty and the
            // serialized meshes are left alone.
            isInitialized = true;
            loadedMeshAssets = new List<MeshLoadedItem>();

            if (!SystemInfos.GetIsAssetBundle())
                return;

            // 引擎内刚序列化的Mesh，干掉，改为按需加载
            // 提取注册的Mesh信息， 分离出AB名称/Asset名称
            for (int i = 0; i < this.meshs.Length; ++i)
            {
                var item = this.meshs[i];
                var particleSystem = item.particleSystem;
                if (null == particleSystem)
                {
                    continue;
                }
                var shape = particleSystem.shape;
                // Done before GuidToPath, so even an unresolvable entry loses its serialized mesh.
                shape.mesh = null;
                shape.enabled = false;

                if (!WebGLDatabase.GuidToPath(item.guidStrId, out string abName, out string assetName))
                {
                    continue;
                }

                // 数据保存
                var meshLoadedItem = meshLoadedItemPool.Get();
                meshLoadedItem.particleSystem = item.particleSystem;
                meshLoadedItem.abName = abName;
                meshLoadedItem.assetName = assetName;

                this.loadedMeshAssets.Add(meshLoadedItem);
            }
        }

        private void OnEnable()
        {
            this.TryInitialize();
            // Passing true on enable asks MeshPools to retry downloads again; the per-frame call
            // in Update passes false.
            this.TryGetMesh(true);
        }

        private void OnDisable()
        {
            this.TryReleaseMesh();
        }

        private void Update()
        {
            // Each frame re-requests every record that is not yet Loaded, including records
            // already marked Loading.
            this.TryGetMesh(false);
        }

        private void OnDestroy()
        {
            if (!isInitialized)
                return;
            // OnDisable runs before this when the component is enabled, so mesh releases happen
            // before the records go back to the pool.
            for(int i=0; i<this.loadedMeshAssets.Count; ++i)
            {
                meshLoadedItemPool.Release(this.loadedMeshAssets[i]);
            }
        }

        public void SetLoadPriority(WebGLLoadUtility.LoadPriority loadPriority)
        {
            // Enum values are compared, so only raising the priority updates loads already in
            // flight; lowering it affects only later requests.
            if (loadPriority > this.loadPriority)
            {
                this.TryChangePriority(loadPriority);
            }
            this.loadPriority = loadPriority;
        }

        private void TryChangePriority(WebGLLoadUtility.LoadPriority loadPriority)
        {
            if (null == this.loadedMeshAssets)
            {
                return;
            }
            for(int i=0; i<this.loadedMeshAssets.Count; ++i)
            {
                var meshLoaded = this.loadedMeshAssets[i];
                // Only Loading records have a request whose priority can change.
                if (null != meshLoaded && meshLoaded.loadState == LoadState.Loading)
                {
                    MeshPools.Instance.TryChangeLoadPriority(meshLoaded.abName, meshLoaded.assetName, loadPriority);
                }
            }
        }

        private void TryGetMesh(bool isRetryDownloadAgain)
        {
            if (!SystemInfos.GetIsAssetBundle())
                return;

            for (int i=0; i<this.loadedMeshAssets.Count; ++i)
            {
                var meshItem = this.loadedMeshAssets[i];
                if (meshItem.loadState == LoadState.Loaded)
                {
                    continue;
                }
                
                // Marked Loading before the call so that, if no mesh comes back, OnDisable and
                // TryChangePriority treat the record as an in-flight request.
                meshItem.loadState = LoadState.Loading;
                var mesh = MeshPools.Instance.TryGetOrLoadMesh(
                    meshItem.abName,
                    meshItem.assetName,
                    this.loadPriority,
                    isRetryDownloadAgain,
                    WebGLMemory.MemoryTag.Defualt);

                // 失败，GET不到对应的Mesh
                if (null == mesh)
                {
                    // Stays Loading and is requested again on the next Update.
                    continue;
                }
                    
                // 成功，设置到粒子中
                meshItem.loadState = LoadState.Loaded;
                this.ApplyMesh(meshItem.particleSystem, mesh);
            }
        }

        // 释放资源
        private void TryReleaseMesh()
        {
            if (!SystemInfos.GetIsAssetBundle())
                return;

            for (int i = 0; i < this.loadedMeshAssets.Count; ++i)
            {
                var meshItem = this.loadedMeshAssets[i];

                // Releases the pooled mesh and empties the shape, so the particle system does not
                // keep using a released mesh.
                if (meshItem.loadState == LoadState.Loaded)
                {
                    MeshPools.Instance.ReleaseMesh(meshItem.abName, meshItem.assetName);
                    if (null != meshItem.particleSystem)
                    {
                        var shape = meshItem.particleSystem.shape;
                        shape.mesh = null;
                        shape.enabled = false;
                    }
                }
                else if (meshItem.loadState == LoadState.Loading)
                {
                    MeshPools.Instance.TryCancleLoadAsset(meshItem.abName, meshItem.assetName);
                }

                // Reset so that the next OnEnable requests the mesh again.
                meshItem.loadState = LoadState.None;
            }
        }

        private void ApplyMesh(ParticleSystem particleSystem, Mesh mesh)
        {
            // A registered particle system may have been destroyed since registration.
            if (null == particleSystem)
            {
                return;
            }
            var shape = particleSystem.shape;
            shape.mesh = mesh;
            shape.enabled = true;
        }
    }
}
