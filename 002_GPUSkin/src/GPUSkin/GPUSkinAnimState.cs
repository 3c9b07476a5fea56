/*
 * Tracks one animation clip's play time against GPUSkinUtil.Time, wraps it for looping clips and
 * schedules a timed blend into a destination clip from the clip's transition data. SetAnimData
 * resets the timers and picks the first unconditional transition, while callers can override it
 * with SetBlend or cancel it with NoStreamState. Update must run each frame to advance passTime,
 * blendProgress and isStateEnd, which the caller reads afterwards. SetEnterBlend is called on the
 * incoming state so that beforeBlendProgress ramps up while the previous clip fades out.
 */
using UnityEngine;

namespace GPUSkin {
    public class GPUSkinAnimState {

        public bool isStateEnd { get; private set; }


        public int destFadeNameHash { get; private set; }
        public int nameHash {
            get { return (int)this.animClipData.nameHash; }
        }
        public float blendProgress { get; private set; }
        public float beforeBlendProgress { get; private set; }
        public float setStateTime { get; private set; }
        public float passTime { get; private set; }
        public bool isCrossFade { get; private set; }

        private bool isWillStreamState;
        public float blendStartTime { get; private set; }
        private float stateExitTime;
        private float blendDurationTime;
        private float blendBeforeEndTime;
        public AnimClipData animClipData { get; private set; }
        public AnimClipTransitionData currentDestTransition { get; private set; }
        public AnimClipTransitionData beforeDestTransition { get; private set; }
        private StatePlayType statePlayType;

        /// <summary>
        /// Only SetEnterBlend writes this, and it stores the current time rather than its argument.
        /// </summary>
        public float beforeSetStateTime; // 上一个角色设置时间

        #region 动画数据

        public bool isNone {
            get { return this.statePlayType == StatePlayType.None; }
        }
        public bool isBlending {
            get { return this.statePlayType == StatePlayType.Blending; }
        }
        public bool isPlaying {
            get { return this.statePlayType == StatePlayType.Playing; }
        }
        #endregion

        /// <summary>
        /// 设置动画数据
        /// </summary>
        public void SetAnimData(AnimClipData animClipData) {
            // The clip must be stored before SetStart and SetBlend, because SetBlend reads its
            // length and transitions.
            this.animClipData = animClipData;
            this.SetStart();
            this.SetBlend();
        }

        /// <summary>
        /// 清除数据
        /// </summary>
        public void Clear() {
            // Setting the type to None makes Update return early, so the cleared clip data is
            // never read until SetAnimData runs again.
            animClipData = null;
            isWillStreamState = false;
            statePlayType = StatePlayType.None;
            blendBeforeEndTime = 0;
        }
        /// <summary>
        /// 开始数据
        /// </summary>
        private void SetStart() {
            this.passTime = 0;
            isWillStreamState = false;
            blendProgress = 0;
            statePlayType = StatePlayType.Playing;
            this.setStateTime = GPUSkinUtil.Time;
            isStateEnd = false;
            currentDestTransition = null;
            isCrossFade = false;
        }


        /// <summary>
        /// 当前融合时间
        /// </summary>
        public float BlendPassTime() {
            // Before the scheduled blend start this returns a negative value.
            if (this.blendDurationTime != 0) {
                return GPUSkinUtil.Time - this.blendStartTime;
            }
            return 0f;
        }

        /// <summary>
        /// 重新计时
        /// </summary>
        public void ResetTime(float setStateTime) {
            // Blend start and exit times already computed by SetBlend are not shifted by a new
            // start time.
            this.passTime = 0;
            this.setStateTime = setStateTime;
        }

        /// <summary>
        /// 更新数据
        /// </summary>
        public void Update() {
            // Once ended, the state freezes its last values until SetAnimData restarts it.
            if (this.isNone || isStateEnd) {
                return;
            }
            this.passTime = GPUSkinUtil.Time - this.setStateTime;

            beforeBlendProgress = 1;
            if (GPUSkinUtil.Time < blendBeforeEndTime) {
                // The ramp always spans the last 0.2 s before blendBeforeEndTime; with 0.1 s
                // remaining, progress is 1 - 0.5 = 0.5.
                beforeBlendProgress = 1 - Mathf.Clamp01((blendBeforeEndTime - GPUSkinUtil.Time) / 0.2f);
            }

            if (animClipData.isLooping) {
                // A 2 s looping clip at 5 s elapsed wraps to passTime 1.
                this.passTime %= this.animClipData.ConsistentAnimLength();
            }
            if (this.isWillStreamState) {
                // Example: clip length 2, exitTime 0.9, relative duration 0.1 gives a start at 1.8
                // s and an exit at 2.0 s; at 1.9 s the raw progress is 0.5 before the easing
                // curve.
                if (GPUSkinUtil.Time >= this.blendStartTime) {
                    this.statePlayType = StatePlayType.Blending;
                    if (blendDurationTime != 0) {
                        this.blendProgress = (GPUSkinUtil.Time - blendStartTime) / blendDurationTime;
                    } else {
                        this.blendProgress = 1;
                    }
                    this.blendProgress = Mathf.Clamp01(this.blendProgress);
                    this.blendProgress = GPUSkinUtil.InOutCurve(this.blendProgress);
                }
                if (GPUSkinUtil.Time >= this.stateExitTime) {
                    isStateEnd = true;
                }
            } else if (!animClipData.isLooping && passTime >= animClipData.ConsistentAnimLength() && animClipData.transitionDatas != null && animClipData.transitionDatas.Length > 0) {
                isStateEnd = true;
            }
        }

        /// <summary>
        /// 获取融合数据
        /// </summary>
        public AnimClipTransitionData GetTransitionData(int nextStateNameHash) {
            if (this.animClipData.transitionDatas == null) {
                return null;
            }
            for (int i = 0; i < this.animClipData.transitionDatas.Length; i++) {
                // Only the first transition to this destination counts; if it has no exit time,
                // null is returned without checking later entries.
                if (this.animClipData.transitionDatas[i].destNameHash == nextStateNameHash) {
                    if (this.animClipData.transitionDatas[i].hasExitTime) {
                        return this.animClipData.transitionDatas[i];
                    } else {
                        return null;
                    }
                }
            }
            return null;
        }

        #region State Streaming
        private void SetBlend() {
            this.currentDestTransition = null;
            if (this.animClipData.transitionDatas != null) {
                // 将无条件的转场设定为最坏直接进行融合
                foreach (var item in this.animClipData.transitionDatas) {
                    // The first transition without conditions becomes the default scheduled blend.
                    if (!item.hasComditions) {
                        this.SetBlend(item);
                        return;
                    }
                }
            }
            // Reached only when no unconditional transition exists, so no blend is scheduled.
            this.NoStreamState();
        }

        public void SetBlend(AnimClipTransitionData transitionData, bool isImpExit = false) {
            this.isWillStreamState = true;
            this.currentDestTransition = transitionData;
            beforeDestTransition = null;
            this.isCrossFade = isImpExit;
            // exitTime and a non-fixed duration are fractions of the clip length and are converted
            // to seconds here.
            float exitTime = this.animClipData.ConsistentAnimLength() * transitionData.exitTime;
            if (transitionData.hasFixedDuration) {
                this.blendDurationTime = transitionData.duration;
            } else {
                this.blendDurationTime = this.animClipData.ConsistentAnimLength() * transitionData.duration;
            }

            // 强制退出融合直接开始
            if (isImpExit) {
                // A forced exit starts the blend immediately, ignoring the exit time.
                this.stateExitTime = GPUSkinUtil.Time + this.blendDurationTime;
                blendStartTime = GPUSkinUtil.Time;
            } else {
                this.blendStartTime = this.setStateTime + exitTime;
                this.stateExitTime = this.setStateTime + exitTime + this.blendDurationTime;
                
            }
           
        }

        /// <summary>
        /// 处理切换过来的融合
        /// </summary>
        public void SetEnterBlend(AnimClipTransitionData transitionData, float beforeSetStateTime) {
            // Update derives beforeBlendProgress from this end time.
            this.blendBeforeEndTime = GPUSkinUtil.Time + transitionData.duration;
            this.beforeSetStateTime = GPUSkinUtil.Time;
            this.beforeDestTransition = transitionData;
        }

        public void NoStreamState() {
            this.isWillStreamState = false;
        }
        #endregion
    }
}
