/*
 * Owns a singleton WebGLAssetPools for GameObject prefabs and also acts as that pool's IAssetPool,
 * passing itself in the settings so the pool has load and unload hooks. When a prefab loads,
 * OnLoadAsset runs setup on the prefab's AvatarAttach and MaterialAttach components, and
 * OnUnloadAsset undoes it with the matching release calls. The other public methods forward
 * straight to the pool. Initialize must be called first; it also registers the pool with
 * AssetLoadPools for GameObject.
 */
using UnityEngine;

namespace SrpEngine.WebGL
{
    public class PrefabPools : WebGLAssetPools.IAssetPool
    {
        private WebGLAssetPools pools = new WebGLAssetPools();

        private static PrefabPools impl = null;
        public static PrefabPools Instance
        {
            get
            {
                if (null == impl)
                {
                    impl = new PrefabPools();
                }
                return impl;
            }
        }

        public void Initialize()
        {
            var setting = new WebGLAssetPools.Setting();
            // Unlike MeshPools, this pool is not limited to asset-bundle mode.
            setting.isOnlyUseInAbMode = false;
            setting.isGameObject = true;
            setting.isLog = false;
            setting.assetPool = this;
            setting.loadRequester = WebGLLoadUtility.LoadRequester.PrefabPool;
            // Throttles loading per frame: at most 7 loads in total, with per-index limits of 8,
            // 4, 2 and 1 for indexes 4 down to 1.
            setting.maxTotalLoadCountInFrame = 7;
            setting.maxLoadCountInFrames[4] = 8;
            setting.maxLoadCountInFrames[3] = 4;
            setting.maxLoadCountInFrames[2] = 2;
            setting.maxLoadCountInFrames[1] = 1;
            pools.Initialize(typeof(GameObject), setting);
            AssetLoadPools.AddBuiltinAssetPool(typeof(GameObject), pools);
        }

        public void Update()
        {
            pools.Update();
        }

        public void OnGameStop()
        {
            pools.Destroy();
        }

        public bool IsExistsGameObject(string bundleName, string assetName)
        {
            return pools.IsExistsAsset(bundleName, assetName);
        }

        public void TryCancleLoadAsset(string bundleName, string assetName)
        {
            pools.TryCancleLoadAsset(bundleName, assetName);
        }

        public GameObject DetectionPrefab(string bundleName, string assetName)
        {
            return pools.DetectionAsset(bundleName, assetName) as GameObject;
        }

        public bool IsLoadPrefabFail(string bundleName, string assetName)
        {
            return pools.IsLoadAssetFail(bundleName, assetName);
        }

        public GameObject TryGetOrLoadPrefab(string bundleName, string assetName, WebGLLoadUtility.LoadPriority loadPriority, bool isRetryDownloadAgain)
        {
            return pools.TryGetOrLoadAsset(bundleName, assetName, loadPriority, isRetryDownloadAgain, WebGLMemory.MemoryTag.Defualt) as GameObject;
        }

        public GameObject TryGetPrefab(string bundleName, string assetName)
        {
            return pools.TryGetAsset(bundleName, assetName) as GameObject;
        }

        public void ReleasePrefab(string bundleName, string assetName)
        {
            pools.ReleaseAsset(bundleName, assetName);
        }

        public bool TryLoadPrefab(string bundleName, string assetName, WebGLLoadUtility.LoadPriority loadPriority, bool isRetryDownloadAgain)
        {
            return pools.TryLoadAsset(bundleName, assetName, loadPriority, isRetryDownloadAgain, WebGLMemory.MemoryTag.Defualt);
        }

        public int GetPrefabCount()
        {
            return pools.assetCount;
        }

        /// <summary>
        /// Works on the prefab asset, not on an instance, so every later instantiation starts with
        /// avatars applied and shared materials created. It assumes the asset is a GameObject,
        /// matching the typeof(GameObject) the pool was initialized with.
        /// </summary>
        public void OnLoadAsset(string bundleName, string assetName, AssetBundle assetBundle, UnityEngine.Object asset)
        {
            var goAsset = asset as GameObject;
            var avatarAttach = goAsset.GetComponent<AvatarAttach>();
            if (null != avatarAttach)
            {
                avatarAttach.ApplyAvatars();
            }
            var materialAttach = goAsset.GetComponent<MaterialAttach>();
            if (null != materialAttach)
            {
                materialAttach.CreateSharedMaterials();
            }
        }

        /// <summary>
        /// Never blocks an unload, so any prefab may be unloaded whenever the pool decides.
        /// </summary>
        public bool CanUnloadAsset(string bundleName, string assetName, UnityEngine.Object asset)
        {
            return true;
        }

        /// <summary>
        /// Mirrors OnLoadAsset in the same order: avatars are released first, then materials.
        /// </summary>
        public void OnUnloadAsset(string bundleName, string assetName, UnityEngine.Object asset)
        {
            var goAsset = asset as GameObject;
            var avatarAttach = goAsset.GetComponent<AvatarAttach>();
            if (null != avatarAttach)
            {
                avatarAttach.ReleaseAvatars();
            }
            var materialAttach = goAsset.GetComponent<MaterialAttach>();
            if (null != materialAttach)
            {
                materialAttach.ReleaseMaterials();
            }
        }
    }
}
