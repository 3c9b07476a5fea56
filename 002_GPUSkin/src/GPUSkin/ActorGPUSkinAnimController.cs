/*
 * Owns the shared assets of one actor's animation set: a bind-pose texture, animation clips placed
 * into an AnimatorOverrideController, and one layer controller per animation layer. IncRef and
 * DecRef pass through to the layers and also keep a count of their own. When that count drops to
 * zero, clips and the texture are released or their loads cancelled. Clips are fetched from a
 * shared bundle by an asset name built from frame length and looping. Several override slots can
 * therefore share one clip asset. Loads are polled: the Try methods return false until the pools
 * hand back the asset.
 */
using System;
using System.Collections.Generic;
using SrpEngine.WebGL;
using UnityEngine;

namespace GPUSkin
{
    [Serializable]
    public class ActorGPUSkinAnimController : ScriptableObject
    {
        /// <summary>
        /// Bundle path used for every shared clip load, cancel and release.
        /// </summary>
        private const string SHARED_AB_PATH = "anims/gpuskinanim";
        
        public int defaultNameHash;
        public SkinQuality skinQuality;
        public bool isFrameRate60;
        public int bindPosesTexWidth;
        public string bindPosesABName;
        public string bindPosesAssetName;
        public AnimatorOverrideController overrideController;
        public ActorGPUSkinAnimLayerController[] layerControllers;

        private int refCount;
        /// <summary>
        /// Load state per shared clip asset name (not per override clip name). Several clip names
        /// can map to one entry.
        /// </summary>
        private Dictionary<string, GPUSkinAssetState> animClipLoadStateDic;
        /// <summary>
        /// Keyed by override clip name. An entry exists only once its clip has been assigned into
        /// the override controller.
        /// </summary>
        private Dictionary<string, AnimationClip> animClipDic;
        private Texture bindPosesTex;
        private GPUSkinAssetState posesTexLoadState;

        public AnimatorOverrideController GetOverrideController()
        {
            return overrideController;
        }

        /// <summary>
        /// Goes through every layer's clip data and starts or polls the loads. Layers and clip
        /// arrays that are null are skipped. Clips not ready yet are retried on a later call.
        /// </summary>
        public void TryLoadAllClip()
        {
            if (layerControllers == null)
            {
                return;
            }
            
            for (int layerIndex = 0; layerIndex < layerControllers.Length; layerIndex++)
            {
                //逐层加载资源
                var controller = layerControllers[layerIndex];
                if (controller == null)
                {
                    continue;
                }
                var animClipDatas = controller.animClipDatas;
                if (animClipDatas == null)
                {
                    continue;
                }
                
                for (int dataIndex = 0; dataIndex < animClipDatas.Length; dataIndex++)
                {
                    TrySetAnimationClip(animClipDatas[dataIndex]);
                }
            }
        }

        public void IncRef()
        {
            if (layerControllers == null)
            {
                return;
            }
            for (int i = 0; i < layerControllers.Length; i++)
            {
                layerControllers[i].IncRef();
            }

            // The dictionaries are created on first IncRef and survive release, which only clears
            // them.
            refCount++;
            if (animClipLoadStateDic == null)
            {
                animClipLoadStateDic = new Dictionary<string, GPUSkinAssetState>();
            }
            if (animClipDic == null)
            {
                animClipDic = new Dictionary<string, AnimationClip>();
            }
        }

        public void DecRef()
        {
            if (layerControllers == null)
            {
                return;
            }
            for (int i = 0; i < layerControllers.Length; i++)
            {
                layerControllers[i].DecRef();
            }
            
            refCount--;
            // Shared assets stay alive while any reference remains. The layer controllers have
            // already been decremented above either way.
            if (refCount > 0)
            {
                return;
            }
            ReleaseAnimationClip();
            animClipDic?.Clear();
            
            bindPosesTex = null;
            // The texture state decides whether to cancel a pending load or release a finished
            // one, and it is then reset to None.
            if (posesTexLoadState == GPUSkinAssetState.Loading)
            {
                AnimGPUSkinPools.Instance.TryCancleLoadAsset(bindPosesABName,bindPosesAssetName);
            }
            if (posesTexLoadState == GPUSkinAssetState.Override)
            {
                AnimGPUSkinPools.Instance.ReleaseClip(bindPosesABName, bindPosesAssetName);
            }
            posesTexLoadState = GPUSkinAssetState.None;
        }

        /// <summary>
        /// Returns the cached texture or polls its load. It returns null until the pool delivers
        /// the texture, and callers such as the player's LateUpdate ask every frame.
        /// </summary>
        public Texture TryGetBindPosesTex()
        {
            if (bindPosesTex != null)
            {
                return bindPosesTex;
            }

            if (TryLoadBindPosesTex())
            {
                return bindPosesTex;
            }

            return null;
        }

        private bool TryLoadBindPosesTex()
        {
            // Once Override, the texture field is already set. Loads use High priority, and the
            // first miss in state None is the only call that requests one.
            if (posesTexLoadState == GPUSkinAssetState.Override)
            {
                return true;
            }

            var assetData = AnimGPUSkinPools.Instance.TryGetData(bindPosesABName, bindPosesAssetName);
            if (null == assetData)
            {
                if (posesTexLoadState == GPUSkinAssetState.None)
                {
                    posesTexLoadState = GPUSkinAssetState.Loading;
                    AnimGPUSkinPools.Instance.TryLoadClip(bindPosesABName, bindPosesAssetName, WebGLLoadUtility.LoadPriority.High, true);
                }

                return false;
            }
            bindPosesTex = assetData;
            posesTexLoadState = GPUSkinAssetState.Override;
            return true;
        }

        #region GPUSkinClipProvider

        
        /// <summary>
        /// Returns true as soon as the first clip name is already assigned, and the remaining names
        /// are not checked. Otherwise every missing name is tried, and the result is false if any
        /// of them is still loading.
        /// </summary>
        public bool TrySetAnimationClip(AnimClipData animClipData)
        {
            //覆盖片段
            if (animClipData == null)
            {
                return false;
            }
            
            if (animClipData.overrideClipNames == null || animClipData.overrideClipNames.Length == 0)
            {
                return false;
            }
            
            var clipNames = animClipData.overrideClipNames;
            if (animClipDic.ContainsKey(clipNames[0]))
            {
                return true;
            }
            bool finish = true;
            for (int i = 0; i < clipNames.Length; i++)
            {
                if (!animClipDic.ContainsKey(clipNames[i]))
                {
                    // The asset name depends only on the clip data, so every name in this loop
                    // resolves to the same shared asset.
                    var assetName = GetSharedAssetName(animClipData.FrameLength, animClipData.isLooping);
                    if (!TryGetOrLoadAnimClip(clipNames[i],assetName))
                    {
                        finish = false;
                        continue;
                    }

                    // Puts the loaded clip into the override controller in place of the original
                    // clip with that name.
                    GetOverrideController()[animClipData.overrideClipNames[i]] = animClipDic[clipNames[i]];
                }
            }

            return finish;
        }
        
        private void ReleaseAnimationClip()
        {
            if (animClipLoadStateDic == null)
            {
                return;
            }
            
            // None entries are skipped, Loading entries are cancelled, and every other state is
            // treated as held and released.
            foreach (var stateKV in animClipLoadStateDic)
            {
                if (stateKV.Value == GPUSkinAssetState.None)
                {
                    continue;
                }
                
                if (stateKV.Value == GPUSkinAssetState.Loading)
                {
                    AnimationClipPools.Instance.TryCancleLoadAsset(SHARED_AB_PATH,stateKV.Key);
                    continue;
                }
                AnimationClipPools.Instance.ReleaseClip(SHARED_AB_PATH,stateKV.Key);
            }
            animClipLoadStateDic.Clear();
        }

        /// <summary>
        /// The first call for an asset name only issues the load and returns false. Later calls
        /// poll the pool. On success, the clip is recorded under clipName, so a second clip name
        /// sharing the asset gets it at once.
        /// </summary>
        private bool TryGetOrLoadAnimClip(string clipName,string assetName)
        {
            if (!animClipLoadStateDic.TryGetValue(assetName, out var loadState))
            {
                animClipLoadStateDic.Add(assetName,GPUSkinAssetState.None);
                loadState = GPUSkinAssetState.None;
            }

            if (loadState == GPUSkinAssetState.None)
            {
                AnimationClipPools.Instance.TryLoadClip(SHARED_AB_PATH, assetName, WebGLLoadUtility.LoadPriority.ActorAnimationClip, true);
                animClipLoadStateDic[assetName] = GPUSkinAssetState.Loading;
                return false;
            }
            var animClip = AnimationClipPools.Instance.TryGetClip(SHARED_AB_PATH,assetName);
            if (animClip == null)
            {
                return false;
            }
            animClipLoadStateDic[assetName] = GPUSkinAssetState.Override;
            animClipDic.Add(clipName,animClip);
            return true;
        }

        private string GetSharedAssetName(int frameCount, bool isLooping)
        {
            // Frame count times ten plus a loop flag. For example, 30 frames looping gives
            // gpuskin_301.anim, and 30 frames not looping gives gpuskin_300.anim.
            return $"gpuskin_{frameCount * 10 + (isLooping ? 1 : 0)}.anim";
        }
        
        #endregion


        #region 渐变配置

        private Dictionary<int, AnimClipTransitionData> crossFadeConditionDic = new Dictionary<int, AnimClipTransitionData>();
        /// <summary>
        /// Creates default crossfade settings on first request for a hash (exit at 0.9, fixed 0.2
        /// duration) and caches them. Later calls return the same instance, so changes made to it
        /// persist.
        /// </summary>
        public AnimClipTransitionData GetCrossFadeCondition(int destNameHash)
        {
            if (!crossFadeConditionDic.TryGetValue(destNameHash, out AnimClipTransitionData animClipData))
            {
                animClipData = new AnimClipTransitionData()
                {
                    destNameHash = destNameHash,
                    exitTime = 0.9f,
                    hasFixedDuration = true,
                    duration = 0.2f,
                };
                crossFadeConditionDic.Add(destNameHash, animClipData);
            }

            return animClipData;
        }

        #endregion
    }
}
