/*
 * Drives one animator layer of a GPU-skinned actor. It advances a GPUSkinAnimState, resolves the
 * current clip and any transition target into bone textures, and packs them into a
 * GPUSkinMaterialData that callers read with GetMaterialData. Each frame, Update advances the
 * state and rebuilds the material data; LateUpdate then moves to a transition's destination or
 * clears a finished one-shot clip. PlayState starts a clip directly when the layer is idle;
 * otherwise it uses an authored transition of the current clip or a cross-fade condition from
 * ActorGPUSkinAnimController. The attach point methods sample per-frame transforms from
 * ActorAttachPointLayerController and write them out, and two of them mix this layer with
 * another's result.
 */
using UnityEngine;

namespace GPUSkin
{
    public class GPUSkinLayerController
    {
        public float weight
        {
            get;
            private set;
        }
        /// <summary>
        /// Fade weight for this layer. While blending toward an empty destination, it is that
        /// blend's progress. For 0.2 s after PlayState starts an idle upper layer, it eases from 1
        /// down to 0 through InOutCurve: 0.1 s in, the input is 0.5 and the weight is 0.425. After
        /// that it is 0.
        /// </summary>
        public float layerBlendWeight
        {
            get
            {
                if(nullStateBlendWeight != 0)
                {
                    return nullStateBlendWeight;
                }
                if (layerBlendTime > GPUSkinUtil.Time)
                {
                    return GPUSkinUtil.InOutCurve(Mathf.Clamp01((layerBlendTime - GPUSkinUtil.Time)/0.2f));
                }
                return 0;
            }
        }
        /// <summary>
        /// Playback state of the current clip and its pending transition; every query below reads
        /// through it.
        /// </summary>
        private GPUSkinAnimState animState = new GPUSkinAnimState();

        /// <summary>
        /// Set by UpdateMaterialData only when the current clip and its bone texture are both
        /// ready.
        /// </summary>
        private bool canRender;
        private int layer;
        private Animator animator;

        private ActorAttachPointController pointController;
        private ActorGPUSkinAnimController animController;
        private ActorAttachPointLayerController pointLayerController;
        private ActorGPUSkinAnimLayerController animLayerController;
        private GPUSkinMaterialData materialData;

        /// <summary>
        /// Time at which the 0.2 s layer fade started by PlayState ends; 0 means no fade.
        /// </summary>
        private float layerBlendTime;
        /// <summary>
        /// Blend progress toward a transition whose destination hash is 0, refreshed on each
        /// UpdateMaterialData. When nonzero, it overrides the timed fade in layerBlendWeight.
        /// </summary>
        private float nullStateBlendWeight;
        /// <summary>
        /// PlayState empties the layer when given this hash and the layer has no state with it.
        /// </summary>
        public const int EMPTY_STATE_HASH = -277353433;
        /// <summary>
        /// pointController may be null, which turns the attach point methods into no-ops.
        /// animController must be non-null. Each given controller's layerControllers needs an entry
        /// at index layer.
        /// </summary>
        public GPUSkinLayerController(ActorAttachPointController pointController, ActorGPUSkinAnimController animController, Animator animator,  int layer)
        {
            if(pointController != null)
            {
                this.pointController = pointController;
                this.pointLayerController = pointController.layerControllers[layer];
            }
            this.animController = animController;
            this.animLayerController = animController.layerControllers[layer];
            this.animator = animator;
            this.layer = layer;
            this.weight = 1;
        }

        //GPUSKIN 动画播放处理流程
        public void Update()
        {
            // The state is advanced before the material data is rebuilt, so the data reflects this
            // frame's clip and blend progress.
            animState.Update();
            UpdateMaterialData();
        }
        public void LateUpdate()
        {
            // Runs after Update, so this frame renders the ending clip and the switch to the next
            // clip shows from the next Update.
            StateEnd();
        }


        private void UpdateMaterialData()
        {
            // Both values reset on every call, so a frame that returns early reports not
            // renderable and no empty-target blend.
            canRender = false;
            nullStateBlendWeight = 0;
            if (animState.isNone)
            {
                return;
            }
            // Any missing piece stops here with canRender false: there is no bone texture yet for
            // the state, or TrySetAnimationClip does not accept the clip.
            var tex = animLayerController.GetAnimTex(animState.nameHash);
            if (tex == null)
            {
                return;
            }

            if(!animController.TrySetAnimationClip(animState.animClipData))
            {
                return;
            }
            canRender = true;

            var clipData = animState.animClipData;
            //目的动画数据
            materialData.isBlend = false;
            materialData.boneCount = clipData.boneCount;
            materialData.isLooping = clipData.isLooping;
            materialData.frameLength = clipData.frameLength;
            materialData.boneTexWidth = clipData.size.x;
            materialData.setStateTime = animState.setStateTime;
            materialData.boneTex = tex;

            if (animState.isBlending)
            {
                Texture blendTex = null;
                AnimClipData blendClipData = null;
                var destTransition = animState.currentDestTransition;
                if(destTransition.destNameHash == 0)
                {
                    // Blending toward an empty destination gives no second texture; the progress
                    // feeds layerBlendWeight instead.
                    nullStateBlendWeight = animState.blendProgress;
                }
                if (destTransition != null && destTransition.destNameHash != 0)
                {
                    blendClipData = animLayerController.GetAnimClipData(destTransition.destNameHash);
                    if(animController.TrySetAnimationClip(blendClipData))
                    {
                        blendTex = animLayerController.GetAnimTex(destTransition.destNameHash);
                    }
                }
                // The blend turns on only once the destination's clip and texture are both
                // available. Until then the frame shows the main clip alone.
                if(blendTex != null && blendClipData != null)
                {
                    materialData.isBlend = true;
                    materialData.blendIsLooping = blendClipData.isLooping;
                    materialData.blendFrameLength = blendClipData.frameLength;
                    materialData.blendBoneTexWidth = blendClipData.size.x;
                    // A cross-fade keeps the time the blend started; otherwise the current time is
                    // written each frame.
                    materialData.blendSetStateTime = animState.isCrossFade ? animState.blendStartTime : GPUSkinUtil.Time;
                    materialData.blendBoneTex = blendTex;
                    materialData.blendProgress = animState.blendProgress;
                }
                
            }
            //之前动画转移数据
            else if (animState.beforeBlendProgress < 1)
            {
                Texture beforeTex = null;
                AnimClipData clipData2 = null;
                var beforeDestTransition = animState.beforeDestTransition;
                if (beforeDestTransition != null && beforeDestTransition.destNameHash != 0)
                {
                    clipData2 = animLayerController.GetAnimClipData(beforeDestTransition.destNameHash);
                    if (animController.TrySetAnimationClip(clipData2))
                    {
                        beforeTex = animLayerController.GetAnimTex(beforeDestTransition.destNameHash);
                    }                    
                }
                if (beforeTex != null && clipData2 != null)
                {
                    materialData.isBlend = true;
                    materialData.blendIsLooping = clipData2.isLooping;
                    materialData.blendFrameLength = clipData2.frameLength;
                    materialData.blendBoneTexWidth = clipData2.size.x;
                    materialData.blendSetStateTime = animState.beforeSetStateTime;
                    materialData.blendBoneTex = beforeTex;
                    materialData.blendProgress = animState.beforeBlendProgress;
                }
            }
        }

        /// <summary>
        /// Fills the main clip fields of the caller's struct and marks it as blending, for mixing
        /// this layer with another. matData is a copy, so only the return value carries the
        /// changes. It needs a current state, because animClipData is read directly.
        /// </summary>
        public GPUSkinMaterialData SetBlendMainMatData(GPUSkinMaterialData matData)
        {
            var tex = animLayerController.GetAnimTex(animState.nameHash);
            var clipData = animState.animClipData;
            matData.isBlend = true;
            matData.boneCount = clipData.boneCount;
            matData.isLooping = clipData.isLooping;
            matData.frameLength = clipData.frameLength;
            matData.boneTexWidth = clipData.size.x;
            matData.setStateTime = animState.setStateTime;
            matData.boneTex = tex;
            return matData;
        }

        /// <summary>
        /// Writes this layer's clip into the blend fields of the caller's struct. The state's time
        /// is first reset to the current time, so the blend starts now. The returned copy carries
        /// the result.
        /// </summary>
        public GPUSkinMaterialData SetBlendMatData(GPUSkinMaterialData matData)
        {
            animState.ResetTime(GPUSkinUtil.Time);
            var tex = animLayerController.GetAnimTex(animState.nameHash);
            var clipData = animState.animClipData;
            matData.blendIsLooping = clipData.isLooping;
            matData.blendFrameLength = clipData.frameLength;
            matData.blendBoneTexWidth = clipData.size.x;
            matData.blendSetStateTime = animState.setStateTime;
            matData.blendBoneTex = tex;
            return matData;
        }

        //动画播放结束后，如何处理动画的播放
        private void StateEnd()
        {
            // Acts only when a state exists and reports that it has ended.
            if (!animState.isNone && animState.isStateEnd)
            {
                var currentDestTransition = animState.currentDestTransition;
                //在序列动画中添加播放动画
                if (currentDestTransition != null && currentDestTransition.destNameHash != 0)
                {
                    var nextClipData = animLayerController.GetAnimClipData(currentDestTransition.destNameHash);
                    //动画播放完成时继续过度动画
                    var isCrossFade = animState.isCrossFade;
                    var blendStartTime = animState.blendStartTime;
                    animState.SetAnimData(nextClipData);
                    animState.SetEnterBlend(currentDestTransition, blendStartTime);
                    if (isCrossFade)
                    {
                        // A cross-fade restarts the new clip's clock at the blend's start rather
                        // than now, so the time already spent fading counts.
                        animState.ResetTime(blendStartTime);
                    }
                }
                else
                {
                    //如果不是循环播放则播放动画
                    if (!animState.animClipData.isLooping)
                    {
                        animState.Clear();
                    }
                }
            }
        }

        public void ForceStateEnd()
        {
            this.animState.Clear();
            canRender = false;
        }

        public int GetNameHash()
        {
            return animState.nameHash;
        }

        /// <summary>
        /// Layer 0 always counts as ready.
        /// </summary>
        public bool IsReadlyRender()
        {
            return this.canRender || this.layer == 0;
        }

        public AnimClipData GetAnimClip(int nameHash)
        {
            return animLayerController.GetAnimClipData(nameHash);
        }
        public AnimClipData GetAnimClip(string stateName)
        {
            if(animLayerController == null)
            {
                return null;
            }
            return animLayerController.TryGetAnimClipData(stateName);
        }

        /// <summary>
        /// Starts loading a state's clip and bone texture ahead of PlayState. Returns true once the
        /// state name is known, whether or not either has finished loading.
        /// </summary>
        public bool PreLoadState(string stateName)
        {
            if (animLayerController == null)
            {
                return false;
            }
            var animClip = animLayerController.TryGetAnimClipData(stateName);
            if (animClip == null)
            {
                return false;
            }
            animController.TrySetAnimationClip(animClip);
            animLayerController.GetAnimTex(animClip.nameHash);

            return true;
        }

        /// <summary>
        /// Same as the string overload, but checks ExistState first, so an unknown hash returns
        /// false before any load starts.
        /// </summary>
        public bool PreLoadState(int stateNameHash)
        {
            if (animLayerController == null)
            {
                return false;
            }
            if(!animLayerController.ExistState(stateNameHash))
            {
                return false;
            }
            var animClip = animLayerController.GetAnimClipData(stateNameHash);
            animController.TrySetAnimationClip(animClip);
            animLayerController.GetAnimTex(stateNameHash);
            return true;
        }

        /// <summary>
        /// Returns false for a missing layer controller or an unknown state. True means the request
        /// was taken, not that the clip is loaded.
        /// </summary>
        public bool PlayState(int destNameHash)
        {
            if (animLayerController == null)
            {
                canRender = false;
                return false;
            }
            if (!animLayerController.ExistState(destNameHash))
            {
                // An unknown hash equal to EMPTY_STATE_HASH empties the layer instead of being
                // ignored.
                if(destNameHash == EMPTY_STATE_HASH)
                {
                    ForceStateEnd();
                }
                return false;
            }

            var destClipData = animLayerController.GetAnimClipData(destNameHash);
            // An idle layer starts the clip at once with no blend; layers above 0 fade in over 0.2
            // s through layerBlendTime.
            if (animState.isNone)
            {
                animState.SetAnimData(destClipData);
                animController.TrySetAnimationClip(destClipData);
                if(layer > 0)
                {
                    layerBlendTime = GPUSkinUtil.Time + 0.2f;
                }
                return true;
            }

            // A playing layer takes the first authored transition of the current clip whose
            // destination matches. The destination clip itself is applied later, by StateEnd, once
            // the state reports isStateEnd.
            var transitions = animState.animClipData.transitionDatas;
            AnimClipTransitionData tran = null;
            if (transitions != null)
            {
                for (int i = 0; i < transitions.Length; ++i)
                {
                    if (transitions[i].destNameHash == destNameHash)
                    {
                        tran = transitions[i];
                        break;
                    }
                }
                if (tran != null)
                {
                    animState.SetBlend(tran, animState.animClipData.isLooping);
                }
            }
            //动态转移的过度数据
            if(tran == null)
            {
                // With no authored transition, the anim controller's cross-fade condition is used,
                // passing true where the authored case passes the current clip's looping flag.
                animState.SetBlend(animController.GetCrossFadeCondition(destNameHash), true);
            }
            // Requests the destination clip now, so UpdateMaterialData can find it once the blend
            // is under way.
            animController.TrySetAnimationClip(destClipData);
            return true;
        }

        public void ReleaseAll()
        {
            // Only the layer fade timer is reset. With no empty-target blend running,
            // layerBlendWeight then reads 0.
            layerBlendTime = 0;
        }

        public GPUSkinMaterialData GetMaterialData()
        {
            return materialData;
        }

        /// <summary>
        /// Angle lerp in degrees that goes the short way round when the two angles differ by more
        /// than 180. For a=350 and b=10 it lerps from 350 to 370, so t=0.5 gives 360.
        /// </summary>
        private float LerpEuler(float a, float b, float t)
        {
            var fromEulerAngles = Mathf.Lerp(a, b, t);
            if(Mathf.Abs(a - b) > 180)
            {
                var _b = Mathf.Min(a, b) + 360;
                fromEulerAngles = Mathf.Lerp(Mathf.Max(a, b), _b, t);
            }
          
            return fromEulerAngles;
        }

        /// <summary>
        /// Interpolates through quaternions, so the axes do not each wrap on their own; Unity
        /// returns the result as euler angles in the range 0 to 360.
        /// </summary>
        private Vector3 LerpEuler(Vector3 a, Vector3 b, float t)
        {
            return SLerpQuaternion(a, b, t).eulerAngles;
        }

        private Quaternion SLerpQuaternion(Vector3 a, Vector3 b, float t)
        {
            var fromQua = Quaternion.Euler(a);
            var toQua = Quaternion.Euler(b);
            return Quaternion.Slerp(fromQua, toQua, t);
        }

        /// <summary>
        /// Samples this layer's attach points and stores the results in each entry's localScale,
        /// localPosition and localEulerAngles fields, not in its transform. SetBlendAttachPoint
        /// mixes from those stored values. Entries with no transform, or with no sample for the
        /// current clip, are left unchanged.
        /// </summary>
        public void SetBlendMainAttachPoint(AttachPointTrs[] attachPointTrsArray)
        {

            if (animState.isNone || pointLayerController == null)
            {
                return;
            }
            var nameHash = animState.nameHash;
            var hasNextState = false;
            int nextNameHash = 0;
            if (animState.currentDestTransition != null)
            {
                nextNameHash = animState.currentDestTransition.destNameHash;
                // The destination is only sampled while the state is blending; otherwise
                // nextNameHash goes unused.
                hasNextState = animState.isBlending;
            }

            for (int i = 0; i < attachPointTrsArray.Length; ++i)
            {
                var attachPointTrs = attachPointTrsArray[i];
                if (attachPointTrs.transform == null) continue;

                pointLayerController.GetAttachPointLocalPos(nameHash, attachPointTrs.firstIndex, animState.passTime, out AttachPointData attachPointData, out bool hasTrs);
                if (hasNextState)
                {
                    // The destination is sampled at time 0, its first frame. The lerps run from it
                    // to the current sample, so blendProgress 0 gives the destination's first
                    // frame and 1 gives the current clip's pose.
                    pointLayerController.GetAttachPointLocalPos(nextNameHash, attachPointTrs.firstIndex, 0, out AttachPointData nextAttachPointData, out bool hasNextTrs);

                    if (hasTrs && hasNextTrs)
                    {
                        attachPointTrs.localScale = Vector3.Lerp(nextAttachPointData.localScale, attachPointData.localScale, animState.blendProgress);
                        attachPointTrs.localPosition = Vector3.Lerp(nextAttachPointData.localPosition, attachPointData.localPosition, animState.blendProgress);
                        attachPointTrs.localEulerAngles = LerpEuler(nextAttachPointData.localEulerAngles, attachPointData.localEulerAngles, animState.blendProgress);
                    }
                    else if (hasTrs)
                    {
                        attachPointTrs.localScale = attachPointData.localScale;
                        attachPointTrs.localEulerAngles = attachPointData.localEulerAngles;
                        attachPointTrs.localPosition = attachPointData.localPosition;
                    }
                }
                else if (hasTrs)
                {
                    attachPointTrs.localScale = attachPointData.localScale;
                    attachPointTrs.localEulerAngles = attachPointData.localEulerAngles;
                    attachPointTrs.localPosition = attachPointData.localPosition;
                }
            }

        }

        /// <summary>
        /// Builds this layer's sample as SetBlendMainAttachPoint does. It then writes to the
        /// transform a mix from the entry's stored fields toward that sample, weighted by the
        /// blendProgress argument: 0 keeps the stored pose and 1 gives this layer's pose. The
        /// argument is separate from animState.blendProgress, which still mixes the current and
        /// destination clips.
        /// </summary>
        public void SetBlendAttachPoint(AttachPointTrs[] attachPointTrsArray, float blendProgress)
        {

            if (animState.isNone || pointLayerController == null)
            {
                return;
            }
            var nameHash = animState.nameHash;
            var hasNextState = false;
            int nextNameHash = 0;
            if (animState.currentDestTransition != null)
            {
                nextNameHash = animState.currentDestTransition.destNameHash;
                hasNextState = animState.isBlending;
            }

            for (int i = 0; i < attachPointTrsArray.Length; ++i)
            {
                var attachPointTrs = attachPointTrsArray[i];
                if (attachPointTrs.transform == null) continue;

                pointLayerController.GetAttachPointLocalPos(nameHash, attachPointTrs.firstIndex, animState.passTime, out AttachPointData attachPointData, out bool hasTrs);
                if (hasNextState)
                {
                    pointLayerController.GetAttachPointLocalPos(nextNameHash, attachPointTrs.firstIndex, 0, out AttachPointData nextAttachPointData, out bool hasNextTrs);

                    if (hasTrs && hasNextTrs)
                    {
                        Vector3 lerpPos = Vector3.Lerp(nextAttachPointData.localPosition, attachPointData.localPosition, animState.blendProgress);
                        Vector3 lerpAngles = LerpEuler(nextAttachPointData.localEulerAngles, attachPointData.localEulerAngles, animState.blendProgress);
                        Vector3 lerpScale = Vector3.Lerp(nextAttachPointData.localScale, attachPointData.localScale, animState.blendProgress);

                        attachPointTrs.transform.localScale = Vector3.Lerp(attachPointTrs.localScale, lerpScale, blendProgress);
                        attachPointTrs.transform.SetLocalPositionAndRotation(Vector3.Lerp(attachPointTrs.localPosition, lerpPos, blendProgress),
                            SLerpQuaternion(attachPointTrs.localEulerAngles, lerpAngles, blendProgress));
                    }
                    else if (hasTrs)
                    {
                        attachPointTrs.transform.localScale = Vector3.Lerp(attachPointTrs.localScale, attachPointData.localScale, blendProgress);
                        attachPointTrs.transform.localEulerAngles = LerpEuler(attachPointTrs.localEulerAngles, attachPointData.localEulerAngles, blendProgress);
                        attachPointTrs.transform.localPosition = Vector3.Lerp(attachPointTrs.localPosition, attachPointData.localPosition, blendProgress);
                    }
                }
                else if (hasTrs)
                {
                    attachPointTrs.transform.localScale = Vector3.Lerp(attachPointTrs.localScale, attachPointData.localScale, blendProgress);
                    attachPointTrs.transform.localEulerAngles = LerpEuler(attachPointTrs.localEulerAngles, attachPointData.localEulerAngles, blendProgress);
                    attachPointTrs.transform.localPosition = Vector3.Lerp(attachPointTrs.localPosition, attachPointData.localPosition, blendProgress);
                }
            }
        }

        /// <summary>
        /// Drives attach point transforms from this layer alone. It uses the current clip sampled
        /// at passTime and, while blending, mixes toward the destination sampled at BlendPassTime
        /// by animState.blendProgress, where 0 is the current clip and 1 the destination.
        /// </summary>
        public void UpdateAttachPoint(AttachPointTrs[] attachPointTrsArray)
        {
            if (animState.isNone || pointLayerController == null)
            {
                return;
            }
            var nameHash = animState.nameHash;
            var hasNextState = false;
            int nextNameHash = 0;
            if (animState.currentDestTransition != null)
            {
                nextNameHash = animState.currentDestTransition.destNameHash;
                hasNextState = animState.isBlending;
            }

            for (int i = 0; i < attachPointTrsArray.Length; ++i)
            {
                var attachPointTrs = attachPointTrsArray[i];
                if (attachPointTrs.transform == null) continue;

                pointLayerController.GetAttachPointLocalPos(nameHash, attachPointTrs.firstIndex, animState.passTime, out AttachPointData attachPointData, out bool hasTrs);
                if (hasNextState)
                {
                    pointLayerController.GetAttachPointLocalPos(nextNameHash, attachPointTrs.firstIndex, animState.BlendPassTime(), out AttachPointData nextAttachPointData, out bool hasNextTrs);

                    if (hasTrs && hasNextTrs)
                    {
                        attachPointTrs.transform.localScale = Vector3.Lerp(attachPointData.localScale, nextAttachPointData.localScale, animState.blendProgress);
                        // SetLocalPositionAndRotation writes position and rotation in one call;
                        // the rotation goes through quaternion slerp rather than an euler lerp.
                        attachPointTrs.transform.SetLocalPositionAndRotation(Vector3.Lerp(attachPointData.localPosition, nextAttachPointData.localPosition, animState.blendProgress)
                            , SLerpQuaternion(attachPointData.localEulerAngles, nextAttachPointData.localEulerAngles, animState.blendProgress));
                    }
                    else if (hasTrs)
                    {
                        // With no destination sample, the current clip's sample is used as is.
                        attachPointTrs.transform.localScale = attachPointData.localScale;
                        attachPointTrs.transform.localEulerAngles = attachPointData.localEulerAngles;
                        attachPointTrs.transform.localPosition = attachPointData.localPosition;
                    }
                }
                else if (hasTrs)
                {
                    attachPointTrs.transform.localScale = attachPointData.localScale;
                    attachPointTrs.transform.localEulerAngles = attachPointData.localEulerAngles;
                    attachPointTrs.transform.localPosition = attachPointData.localPosition;
                }
            }
        }
    }
}
