/*
 * Holds back the clips of legacy Animation components until they are all loaded from asset
 * bundles, and keeps the listed renderers forced off in the meantime. On first enable it resolves
 * each serialized id into bundle and asset names and a clip name, and records one pooled
 * LoadClipItem per clip. Update polls the AnimationClipPools singleton each frame until every item
 * has a clip. It then adds the clips to their Animation components, turns the renderers back on
 * and plays each default clip. OnDestroy releases loaded clips, returns items to the pool and
 * unregisters the renderers.
 */
namespace SrpEngine.WebGL
{
    using System.Collections.Generic;
    using UnityEngine;
    using UnityEngine.Events;

    [DisallowMultipleComponent]
    public class AnimationAttach : MonoBehaviour
    {
        [System.Serializable]
        public class AnimationClipItem
        {
            /// <summary>
            /// Both ids are resolved in TryInitialize, through WebGLDatabase.GuidToPath and
            /// StringPool.
            /// </summary>
            public int guidStrId;
            public int nameStrId;
        }

        [System.Serializable]
        public class AnimationItem
        {
            public new Animation animation;
            public AnimationClipItem[] clips = new AnimationClipItem[0];
            public int defaultNameId;

            /// <summary>
            /// Not serialized: filled from defaultNameId on initialization, or overwritten by
            /// PlayClip before loading finishes.
            /// </summary>
            [System.NonSerialized]
            public string defaultName;
            public Renderer[] renderers = new Renderer[0];
        }

        public AnimationItem[] animations = new AnimationItem[0];
        public enum LoadState
        {
            None = 0,
            Loading = 1,
            Loaded = 2
        }

        /// <summary>
        /// Within this class it only ever changes from None to Loaded.
        /// </summary>
        private LoadState allClipLoadState = LoadState.None;

        public class LoadClipItem
        {
            public string abName;
            public string assetName;

            public LoadState loadState;
            public WebGLLoadUtility.LoadPriority loadPriority;
            public AnimationClip clip;
            public string clipName;
            /// <summary>
            /// Index into animations of the component that receives this clip.
            /// </summary>
            public int inAnimationIndex;
            public void Clear()
            {
                this.abName = string.Empty;
                this.assetName = string.Empty;
                this.loadState = LoadState.None;
                this.clip = null;
                this.clipName = string.Empty;
                this.inAnimationIndex = 0;
            }
        }

        /// <summary>
        /// Items are reused across all AnimationAttach instances through this static pool; the
        /// delegate wipes an item's names, state and clip.
        /// </summary>
        private static ObjectPool<LoadClipItem> LoadClipItemPool = new ObjectPool<LoadClipItem>(
            delegate (LoadClipItem l)
            {
                l.Clear();
            });

        private bool isInitialized;
        private List<LoadClipItem> loadClipList = new List<LoadClipItem>();

        private void TryInitialize()
        {
            if(this.isInitialized)
            {
                return;
            }
            this.isInitialized = true;
            this.loadClipList = new List<LoadClipItem>();
            for (int aci = 0; aci < this.animations.Length; ++aci)
            {
                var animationItem = this.animations[aci];
                // Keeps a name that PlayClip set before the first enable.
                if (null == animationItem.defaultName)
                {
                    animationItem.defaultName = StringPool.GetString(this.animations[aci].defaultNameId);
                }
                var animation = animationItem.animation;
                // A missing Animation adds no load items, so it cannot block the all-loaded check.
                if (null == animation)
                {
                    Debug.LogErrorFormat("[AnimationAttach] Animation missing {0}", this.name);
                    continue;
                }
                for (int clipIndex = 0; clipIndex < animationItem.clips.Length; ++clipIndex)
                {
                    var clipItem = animationItem.clips[clipIndex];
                    string abName, assetName;
                    // Clips whose id does not resolve are dropped and never block loading.
                    if (WebGLDatabase.GuidToPath(clipItem.guidStrId, out abName, out assetName))
                    {
                        var loadClip = AnimationAttach.LoadClipItemPool.Get();
                        loadClip.inAnimationIndex = aci;
                        loadClip.abName = abName;
                        loadClip.assetName = assetName;
                        loadClip.clipName = StringPool.GetString(clipItem.nameStrId);
                        loadClip.loadState = LoadState.None;
                        // Clips from this one bundle name get actor clip priority; clips from
                        // every other bundle get static object priority.
                        loadClip.loadPriority = (abName == "anims/ui_anim" ? WebGLLoadUtility.LoadPriority.ActorAnimationClip : WebGLLoadUtility.LoadPriority.StaticObjectAnimationClip);
                        this.loadClipList.Add(loadClip);
                    }
                }
            }
            // Renderers stay forced off from here until every clip has loaded.
            this.SetAllRenderreForRenderingOff(true);
        }

        private void OnEnable()
        {
            this.TryInitialize();
            // After loading, re-enabling restarts playback; before that, TryPlay does nothing and
            // Update starts playback later.
            this.TryPlay();
        }

        private void TryPlay()
        {
            if (this.allClipLoadState == LoadState.Loaded)
            {
                for (int index = 0; index < this.animations.Length; ++index)
                {
                    var animItem = this.animations[index];
                    if (null != animItem.animation)
                    {
                        animItem.animation.Play();
                    }
                }
            }
        }

        private void OnDestroy()
        {
            if(!this.isInitialized)
            {
                return;
            }
            this.isInitialized = false;
            for (int index = 0; index < this.loadClipList.Count; ++index)
            {
                var clipItem = this.loadClipList[index];
                // Only loaded items hold a pool clip that needs releasing.
                if (clipItem.loadState == LoadState.Loaded)
                {
                    AnimationClipPools.Instance.ReleaseClip(clipItem.abName, clipItem.assetName);
                }
                AnimationAttach.LoadClipItemPool.Release(clipItem);
            }
            for (int aci = 0; aci < this.animations.Length; ++aci)
            {
                var animationItem = this.animations[aci];
                foreach (var r in animationItem.renderers)
                {
                    RendererVisibles.UnRegister(r);
                }
            }
        }

        private void Update()
        {
            if(!this.isInitialized)
            {
                return;
            }
            // Once everything has loaded, Update returns at once.
            if (this.allClipLoadState == LoadState.Loaded)
            {
                return;
            }
            var loadedNum = 0;
            for (int index = 0; index < this.loadClipList.Count; ++index)
            {
                var clipItem = this.loadClipList[index];
                if (clipItem.loadState == LoadState.None || clipItem.loadState == LoadState.Loading)
                {
                    // Items are never set to Loading, so every unloaded item calls the pool again
                    // each frame until its clip comes back.
                    var clip = AnimationClipPools.Instance.TryGetOrLoadClip(clipItem.abName, clipItem.assetName, clipItem.loadPriority, true);
                    if (clip != null)
                    {
                        clipItem.clip = clip;
                        clipItem.loadState = LoadState.Loaded;
                    }
                }
                if (clipItem.loadState == LoadState.Loaded)
                {
                    ++loadedNum;
                }
            }
            // An empty list counts as loaded on the first Update, since 0 >= 0.
            if (loadedNum >= this.loadClipList.Count)
            {
                allClipLoadState = LoadState.Loaded;
                this.ApplyAnimationClips();
                this.SetAllRenderreForRenderingOff(false);
                this.PlayAllAnimaion();
            }
        }

        private void ApplyAnimationClips()
        {
            foreach (var clipItem in this.loadClipList)
            {
                var animation = this.animations[clipItem.inAnimationIndex].animation;
                if (null == animation)
                {
                    continue;
                }
                animation.AddClip(clipItem.clip, clipItem.clipName);
            }
        }

        private void SetAllRenderreForRenderingOff(bool isForceRendererOff)
        {
            for (int index = 0; index < this.animations.Length; ++index)
            {
                var animItem = this.animations[index];
                foreach (var r in animItem.renderers)
                {
                    RendererVisibles.SetForceRenderingOff(r, isForceRendererOff, RendererVisibles.RenderingReason.Anim);
                }
            }
        }

        private void PlayAllAnimaion()
        {
            for (int index = 0; index < this.animations.Length; ++index)
            {
                var animation = this.animations[index].animation;
                if (null == animation)
                {
                    continue;
                }
                // Sets the default clip before Play, so a name changed through PlayClip before
                // loading took effect is the one played.
                animation.clip = animation.GetClip(this.animations[index].defaultName);
                animation.Play();
            }
        }

        public void PlayClip(Animation animation, string name)
        {
            // Before loading, the name is only stored as the default of the matching Animation;
            // the last call wins, and an Animation not in the list is ignored.
            if (this.allClipLoadState == LoadState.Loaded)
            {
                animation.Play(name);
            }
            else
            {
                foreach (var item in this.animations)
                {
                    if (item.animation == animation)
                    {
                        item.defaultName = name;
                        break;
                    }
                }
            }
        }
    }
}
