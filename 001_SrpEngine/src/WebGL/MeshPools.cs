/*
 * Wraps one WebGLAssetPools set up for Mesh assets behind a lazily created singleton and forwards
 * each load, lookup, release and statistics call to it unchanged. Initialize must run before use:
 * it configures the pool and registers it with AssetLoadPools as the built-in pool for Mesh.
 * Update drives the pool each frame and OnGameStop destroys it. MeshAttach pairs each
 * TryGetOrLoadMesh call with a later ReleaseMesh or TryCancleLoadAsset using the same bundle and
 * asset names.
 */
using UnityEngine;

namespace SrpEngine.WebGL
{
    public class MeshPools
    {
        public WebGLAssetPools pools = new WebGLAssetPools();

        private static MeshPools impl = null;
        /// <summary>
        /// Created on first access, not in Initialize, so the instance can exist before its pool is
        /// configured.
        /// </summary>
        public static MeshPools Instance
        {
            get
            {
                if (null == impl)
                {
                    impl = new MeshPools();
                }
                return impl;
            }
        }

        public void Initialize()
        {
            var setting = new WebGLAssetPools.Setting();
            setting.isOnlyUseInAbMode = true;//网页模式下资源必须先下下来才能用
            setting.loadRequester = WebGLLoadUtility.LoadRequester.MeshPool;
            pools.Initialize(typeof(Mesh), setting);
            AssetLoadPools.AddBuiltinAssetPool(typeof(Mesh), pools);
        }

        public void Update()
        {
            pools.Update();
        }

        public void OnGameStop()
        {
            // Calls Destroy on the pool, but impl is not reset, so Instance keeps returning this
            // same object.
            pools.Destroy();
        }

        public bool IsExistsMesh(string bundleName, string assetName)
        {
            return pools.IsExistsAsset(bundleName, assetName);
        }

        public void TryCancleLoadAsset(string bundleName, string assetName)
        {
            pools.TryCancleLoadAsset(bundleName, assetName);
        }

        /// <summary>
        /// Returns null while the mesh is not yet available. Callers poll again with the same
        /// names, as MeshAttach does each frame.
        /// </summary>
        public Mesh TryGetOrLoadMesh(string bundleName, string assetName, WebGLLoadUtility.LoadPriority loadPriority, bool isRetryDownloadAgain, WebGLMemory.MemoryTag memoryTag = WebGLMemory.MemoryTag.Defualt)
        {
            return pools.TryGetOrLoadAsset(bundleName, assetName, loadPriority, isRetryDownloadAgain, memoryTag) as Mesh;
        }

        public Mesh TryGetMesh(string bundleName, string assetName)
        {
            return pools.TryGetAsset(bundleName, assetName) as Mesh;
        }

        public void ReleaseMesh(string bundleName, string assetName)
        {
            pools.ReleaseAsset(bundleName, assetName);
        }

        public bool TryLoadMesh(string bundleName, string assetName, WebGLLoadUtility.LoadPriority loadPriority, bool isRetryDownloadAgain, WebGLMemory.MemoryTag memoryTag = WebGLMemory.MemoryTag.Defualt)
        {
            return pools.TryLoadAsset(bundleName, assetName, loadPriority, isRetryDownloadAgain, memoryTag);
        }

        public void TryChangeLoadPriority(string bundleName, string assetName, WebGLLoadUtility.LoadPriority loadPriority)
        {
            pools.TryChangeLoadPriority(bundleName, assetName, loadPriority);
        }

        public int GetMeshCount()
        {
            return pools.assetCount;
        }
        
        public int GetMeshSize()
        {
            return pools.assetSize;
        }

        public int GetTotalLoadMeshSize()
        {
            return pools.totalLoadAssetSize;
        }

        public int GetTotalLoadMeshTimes()
        {
            return pools.totalLoadAssetTimes;
        }
    }
}
