/*
 * Swaps placeholder clips in a shared AnimatorOverrideController for clips loaded on demand
 * through the AnimationClipPools singleton, and counts its users so that the swapped clips are
 * released when the last user leaves. IncRef builds the map from placeholder clip to slot.
 * TryActiveClip then starts a slot's load and points that slot at a fallback clip while the load
 * is pending. TryUpdateCheckClipLoad polls the pending slots at most once per frame and moves each
 * one to Override when its clip arrives. When DecRef reaches zero, loaded clips are released,
 * pending loads are cancelled and every slot returns to None.
 */
namespace SrpEngine.WebGL
{
    using System.Collections.Generic;
    using UnityEngine;
    using UnityEngine.Events;
    using System;
    using SrpEngine.Modules;

    public class ActorAnimControllerSetting : ScriptableObject
    {
        /// <summary>
        /// Each item pairs a placeholder clip in sourceController with the bundle and asset names
        /// of its replacement; the item's list index is the slot index used by overrideClipStates,
        /// clipIndexDic and both slot lists.
        /// </summary>
        public List<OverrideClipItem> overrideClipItems = new List<OverrideClipItem>();
        public AnimatorOverrideController sourceController;

        [Serializable]
        public struct OverrideClipItem
        {
            public AnimationClip clip;
            public string overrideBundleName;
            public string overrideAssetName;
            /// <summary>
            /// Returned by GetAnimationClipLength in place of the placeholder clip's own length.
            /// </summary>
            public float length;
        }

        private enum OverrideClipState
        {
            None = 0,
            Loading = 1,
            Override = 2,
        }

        private int refCount = 0;
        /// <summary>
        /// Filled by the first unmapped clip passed to TryActiveClip, then replaced by each newly
        /// loaded override clip; slots that start loading are pointed at it until their own clip is
        /// ready.
        /// </summary>
        private AnimationClip defaultClip; // 默认要设置的clip
        private OverrideClipState[] overrideClipStates; // Slot当前的状态
        private List<int> loadedOverrideSlotList = new List<int>(); // 已经替换过的Slot
        private List<int> loadingSlotList = new List<int>(); // 等待替换的Slot

        private bool isInitialized;
        private Dictionary<AnimationClip, int> clipIndexDic = new Dictionary<AnimationClip, int>();
        /// <summary>
        /// Counts slots moved to Override since the last release; reset to zero by ReleaseAllClips.
        /// </summary>
        private int overridedCount;

        /// <summary>
        /// Used for every new load request; SetLoadPriority can change it.
        /// </summary>
        private WebGLLoadUtility.LoadPriority loadPriority = WebGLLoadUtility.LoadPriority.ActorAnimationClip;
        /// <summary>
        /// Frame number of the last poll, so that repeated calls in one frame query the pool only
        /// once.
        /// </summary>
        private int lastCheckFrameCount = 0;

        public bool IsAllOVerrided()
        {
            // An empty item list counts as all overridden, since 0 >= 0.
            return this.overridedCount >= this.overrideClipItems.Count;
        }

        public bool IsHaveDefaultClip()
        {
            // True at once for an empty item list; otherwise true only after a fallback clip has
            // been captured.
            return this.overrideClipItems.Count <= 0 || this.defaultClip != null;
        }

        public void SetLoadPriority(WebGLLoadUtility.LoadPriority loadPriority)
        {
            // Only a higher enum value is pushed to loads that are already pending; a lower value
            // is just stored and applies to later loads.
            if(loadPriority > this.loadPriority)
            {
                this.TryChangePriority(loadPriority);
            }
            this.loadPriority = loadPriority;
        }

        public float GetAnimationClipLength(AnimationClip animationClip)
        {
            if(null == animationClip)
            {
                return 0;
            }
            // Builds the map lazily, so length lookups work even before IncRef.
            this.TryInitialize();
            int itemIndex;
            if (this.clipIndexDic.TryGetValue(animationClip, out itemIndex))
            {
                // For example, if the clip is item 2's placeholder, item 2's configured length is
                // returned rather than the placeholder's own length.
                return this.overrideClipItems[itemIndex].length;
            }
            else
            {
                return animationClip.length;
            }
        }

        public void IncRef()
        {
            this.TryInitialize();
            ++this.refCount;
        }

        public void DecRef()
        {
            --this.refCount;
            if(this.refCount < 0)
            {
                WebGLLogs.LogError(WebGLLogType.Error_One, string.Format("[ActorAnimControllerSetting] BigBug!!! {0}，引用小于0", this.name), "");
            }
            // Using <= 0 means an extra DecRef also calls release, but ReleaseAllClips returns
            // early when the setting is not initialized.
            if(this.refCount <= 0)
            {
                this.ReleaseAllClips();
            }
        }

        private void TryInitialize()
        {
            if(this.isInitialized)
            {
                return;
            }
            // isInitialized stays false here, so every later call retries and logs again, and
            // TryActiveClip and IsActiveClip do nothing.
            if(null == this.overrideClipItems || null == this.sourceController)
            {
                WebGLLogs.LogError(WebGLLogType.Error_One, string.Format("[ActorAnimControllerSetting] 配置出错 {0}", this.name), "");
                return;
            }
            this.isInitialized = true;
            // The state array and the map survive ReleaseAllClips, so initializing again after a
            // release only sets the flag.
            if(null == this.overrideClipStates)
            {
                this.overrideClipStates = new OverrideClipState[this.overrideClipItems.Count];
            }
            if(this.clipIndexDic.Count <= 0)
            {
                for (int index = 0; index < this.overrideClipItems.Count; ++index)
                {
                    // A null placeholder is left out of the map, so its slot can never be
                    // activated.
                    if(null == this.overrideClipItems[index].clip)
                    {
                        WebGLLogs.LogError(WebGLLogType.Error_One, string.Format("[ActorAnimControllerSetting] TryInitialize失败！clip不存在，可能没有使用shared目录中的小clip, 而被打包时过滤: {0}, {1}", this.name, index), "");
                        continue;
                    }
                    // TryAdd keeps the first index when the same clip appears in two items.
                    this.clipIndexDic.TryAdd(this.overrideClipItems[index].clip, index);
                }
            }
        }

        private void ReleaseAllClips()
        {
            if(!this.isInitialized)
            {
                return;
            }
            if(null == this.sourceController)
            {
                return;
            }
            // Clearing the flag makes TryActiveClip and TryUpdateCheckClipLoad ignore calls until
            // the next IncRef.
            this.isInitialized = false;
            this.defaultClip = null;
            this.overridedCount = 0;
            foreach (var slotIndex in this.loadedOverrideSlotList)
            {
                var overrideItem = this.overrideClipItems[slotIndex];
                // Loaded slots return their pool reference; pending slots are cancelled below.
                // Both kinds have their placeholder mapping cleared.
                AnimationClipPools.Instance.ReleaseClip(overrideItem.overrideBundleName, overrideItem.overrideAssetName);
                this.sourceController[overrideItem.clip] = null;
            }
            this.loadedOverrideSlotList.Clear();
            foreach (var slotIndex in this.loadingSlotList)
            {
                var overrideItem = this.overrideClipItems[slotIndex];
                AnimationClipPools.Instance.TryCancleLoadAsset(overrideItem.overrideBundleName, overrideItem.overrideAssetName);
                this.sourceController[overrideItem.clip] = null;
            }
            this.loadingSlotList.Clear();
            // Resetting every slot to None lets TryActiveClip start fresh loads after
            // re-initialization.
            for (int slotIndex = 0; slotIndex < this.overrideClipStates.Length; ++slotIndex)
            {
                this.overrideClipStates[slotIndex] = OverrideClipState.None;
            }
        }

        public AnimationClip GetActiveClipInName(string clipName)
        {
            // Matches by placeholder name whatever the load state is; the first match wins.
            foreach (var item in this.overrideClipItems)
            {
                if(null != item.clip && item.clip.name == clipName)
                {
                    return item.clip;
                }
            }
            return null;
        }

        public bool IsActiveClip(AnimationClip clip)
        {
            if(!this.isInitialized)
            {
                return false; ;
            }
            int itemIndex;
            if (!this.clipIndexDic.TryGetValue(clip, out itemIndex))
            {
                return false;
            }
            return this.overrideClipStates[itemIndex] == OverrideClipState.Override;
        }

        public bool IsActiveClipsAllLoaded()
        {
            // Also true before any slot has been activated.
            return this.loadingSlotList.Count <= 0;
        }

        public void TryActiveClip(AnimationClip clip)
        {
            if(!this.isInitialized || null == clip)
            {
                return;
            }
            int itemIndex;
            if(!this.clipIndexDic.TryGetValue(clip, out itemIndex))
            {
                // Only the first unmapped clip becomes the fallback; later unmapped clips are
                // ignored until a load replaces it.
                if(this.defaultClip == null)
                {
                    this.defaultClip = clip;
                }
                return;
            }
            // Slots in Loading or Override are skipped so that no load is requested twice.
            if(this.overrideClipStates[itemIndex] == OverrideClipState.None)
            {
                this.TryGetOrLoadClip(itemIndex);
            }
        }

        public void TryUpdateCheckClipLoad()
        {
            if(!this.isInitialized)
            {
                return;
            }
            if(this.loadingSlotList.Count <= 0)
            {
                return;
            }
            var frameCount = SRPTime.GetFrameCount();
            if(this.lastCheckFrameCount == frameCount)
            {
                return;
            }
            this.lastCheckFrameCount = frameCount;
            // Iterates backwards so that RemoveAt does not shift entries not yet visited.
            for (int index = this.loadingSlotList.Count - 1; index >= 0; --index)
            {
                // For a slot already in Loading, TryGetOrLoadClip does not add it to the list
                // again, so the list never gets duplicates.
                if(this.TryGetOrLoadClip(this.loadingSlotList[index]))
                {
                    this.loadingSlotList.RemoveAt(index);
                }
            }
        }

        private bool TryGetOrLoadClip(int slotIndex)
        {
            if(this.overrideClipStates[slotIndex] == OverrideClipState.Override)
            {
                return true;
            }
            var overrideItem = this.overrideClipItems[slotIndex];
            // Checks the pool first; if the clip is already there, the slot is overridden at once
            // without a load request.
            var clip = AnimationClipPools.Instance.TryGetClip(overrideItem.overrideBundleName, overrideItem.overrideAssetName);
            if(null == clip)
            {
                // Only the first miss moves the slot to Loading, maps the placeholder to the
                // fallback, queues the slot and requests the load; later misses just return false.
                if(this.overrideClipStates[slotIndex] == OverrideClipState.None)
                {
                    this.overrideClipStates[slotIndex] = OverrideClipState.Loading;
                    this.sourceController[overrideItem.clip] = this.defaultClip;
                    this.loadingSlotList.Add(slotIndex);
                    AnimationClipPools.Instance.TryLoadClip(overrideItem.overrideBundleName, overrideItem.overrideAssetName, this.loadPriority, true);
                }
                return false;
            }
            ++this.overridedCount;
            this.defaultClip = clip;
            this.sourceController[overrideItem.clip] = clip;
            // Recorded so that ReleaseAllClips returns this slot's pool reference.
            this.loadedOverrideSlotList.Add(slotIndex);
            this.overrideClipStates[slotIndex] = OverrideClipState.Override;
            return true;
        }

        private void TryChangePriority(WebGLLoadUtility.LoadPriority loadPriority)
        {
            // Applies the new priority to the request of every pending slot.
            for (int index = this.loadingSlotList.Count - 1; index >= 0; --index)
            {
                var slotIndex = this.loadingSlotList[index];
                var overrideItem = this.overrideClipItems[slotIndex];
                AnimationClipPools.Instance.TryChangeLoadPriority(overrideItem.overrideBundleName, overrideItem.overrideAssetName, loadPriority);
            }
        }
    }
}
