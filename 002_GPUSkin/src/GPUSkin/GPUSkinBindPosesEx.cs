/*
 * Singleton that shares one bind-poses texture among the GPUSkinRenderers that have isExBindPoses
 * set. Renderers call IncRef when enabled and DecRef when disabled. GetBindPosesTex returns the
 * cached texture; otherwise it polls the pool and starts a single high-priority load, returning
 * null until the asset arrives. loadState tracks None, Loading and Override, so the last DecRef
 * either cancels a pending load or releases the loaded asset.
 */
using UnityEngine;

namespace GPUSkin
{
    public class GPUSkinBindPosesEx
    {
        private static GPUSkinBindPosesEx instance;

        public static GPUSkinBindPosesEx Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new GPUSkinBindPosesEx();
                }
                return instance;
            }
        }
        private const string SHARED_AB_PATH = "actors/role/gpuanimasset";
        private const string SHARED_ASSET_NAME = "2111_base_poses_bonetex.exr";
        private Texture bindPosesTex;
        private int refCount;
        private GPUSkinAssetState loadState;
        public void IncRef()
        {
            refCount++;
        }

        public void DecRef()
        {
            refCount--;

            // Only when the count falls to zero or below is the asset given back. The state and
            // the cache then reset, so a later GetBindPosesTex loads it again.
            if (refCount > 0)
            {
                return;
            }
            if (loadState == GPUSkinAssetState.Loading)
            {
                AnimGPUSkinPools.Instance.TryCancleLoadAsset(SHARED_AB_PATH, SHARED_ASSET_NAME);
            }

            if(loadState == GPUSkinAssetState.Override)
            {
                AnimGPUSkinPools.Instance.ReleaseClip(SHARED_AB_PATH, SHARED_ASSET_NAME);
            }
            loadState = GPUSkinAssetState.None;
            bindPosesTex = null;
        }

        public Texture GetBindPosesTex()
        {
            if (bindPosesTex != null)
            {
                return bindPosesTex;
            }

            bindPosesTex = AnimGPUSkinPools.Instance.TryGetData(SHARED_AB_PATH, SHARED_ASSET_NAME);
            if (null == bindPosesTex)
            {
                if(loadState == GPUSkinAssetState.None)
                {
                    loadState = GPUSkinAssetState.Loading;
                    AnimGPUSkinPools.Instance.TryLoadClip(SHARED_AB_PATH, SHARED_ASSET_NAME, SrpEngine.WebGL.WebGLLoadUtility.LoadPriority.High, true);
                }
                
                return null;
            }
            loadState = GPUSkinAssetState.Override;
            return bindPosesTex;
        }

    }
}
