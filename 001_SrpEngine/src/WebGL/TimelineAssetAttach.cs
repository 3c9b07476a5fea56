/*
 * Fills a timeline's AnimationTrack clips with AnimationClips loaded from asset bundles at run
 * time. On enable, in asset-bundle mode, it maps each listed guid id to a bundle name, an asset
 * name and a pool. Update then polls the pools every frame until every entry has an asset, assigns
 * the assets to the clips in track order, and restarts the child PlayableDirector if it plays on
 * awake or is playing. Loaded assets are released back to their pools on destroy.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.Timeline;

namespace SrpEngine.WebGL
{
    public class TimelineAssetAttach : MonoBehaviour
    {
        public enum LoadState
        {
            None, // 未初始化
            Loading,
            Loaded,
        }

        public enum TrackType
        {
            AnimationTrack, // AnimationTrack
        }

        [System.Serializable]
        public class TrackItem
        {
            public TrackType trackType = TrackType.AnimationTrack; // 轨道类型
            public Object trackObj; // 指向具体AnimationTrack/AudioTrack
            /// <summary>
            /// Guid ids in the same order as the track's clips; the i-th id supplies the i-th clip.
            /// </summary>
            public int[] assetGuidStrIds = new int[0];
        }

        // 目前只处理TimelineClip内引用了同一个本地beundle里的资源，实际上可以做到不绑定bundle的，但是需要梳理所有mono，计算其他bundle是否需要更新才行
        public class AssetLoadItem
        {
            public string abName;
            public string assetName;
            public WebGLAssetPools assetPools;
            public LoadState loadState;
            // 加载出来的动画或者音效等
            public Object asset;
        }

        public TrackItem[] tracks = new TrackItem[0];
        /// <summary>
        /// Rebuilt in TryInitialize with one entry per distinct resolvable id, so it can hold fewer
        /// entries than there are ids.
        /// </summary>
        public Dictionary<int, AssetLoadItem> loadAssetDic = new Dictionary<int, AssetLoadItem>(); // key：asset guidStrID

        private LoadState timelineAssetsLoadState = LoadState.None;
        private bool isInitialized;

        private void TryInitialize()
        {
            if (isInitialized)
            {
                return;
            }
            if (!SystemInfos.GetIsAssetBundle())
            {
                return;
            }
            isInitialized = true;
            loadAssetDic = new Dictionary<int, AssetLoadItem>();

            // 根据清单处理
            for (var i = 0; i < tracks.Length; i++)
            {
                var track = tracks[i];
                for (var j = 0; j < track.assetGuidStrIds.Length; j++)
                {
                    var guidStrId = track.assetGuidStrIds[j];
                    string abName;
                    string assetName;
                    // Ids that GuidToPath cannot resolve get no entry, and ApplyAnimationClips
                    // stops when it reaches such an id.
                    if (WebGLDatabase.GuidToPath(guidStrId, out abName, out assetName))
                    {
                        var item = new AssetLoadItem();
                        item.abName = abName;
                        item.assetName = assetName;
                        item.loadState = LoadState.None;

                        if (track.trackType == TrackType.AnimationTrack)
                        {
                            item.assetPools = AnimationClipPools.Instance.pools;
                        }

                        // TryAdd keeps the first entry for an id listed twice, so clips that share
                        // an asset share one load and one release.
                        loadAssetDic.TryAdd(guidStrId, item);
                    }
                }
            }
        }

        private void OnEnable()
        {
            TryInitialize();
        }

        private void OnDestroy()
        {
            // Only entries that received an asset are released, one release per entry.
            if (!isInitialized)
            {
                return;
            }
            // 析构时释放资源
            foreach (var kv in loadAssetDic)
            {
                var assetItem = kv.Value;
                if (null != assetItem.asset)
                {
                    assetItem.assetPools.ReleaseAsset(assetItem.abName, assetItem.assetName);
                }
            }
        }

        private void Update()
        {
            if (!SystemInfos.GetIsAssetBundle())
            {
                return;
            }
            if (timelineAssetsLoadState == LoadState.Loaded)
            {
                return;
            }

            // Counts the entries already loaded. For example, with three entries and two loaded, 2
            // < 3 and polling resumes next frame.
            int needCount = 0;
            foreach (var kv in this.loadAssetDic)
            {
                var item = kv.Value;
                if (item.loadState == LoadState.None || item.loadState == LoadState.Loading)
                {
                    item.loadState = LoadState.Loading;
                    timelineAssetsLoadState = LoadState.Loading;

                    // A null result means the asset is not ready yet; the entry stays Loading and
                    // is retried on the next Update.
                    var asset = item.assetPools.TryGetOrLoadAsset(item.abName, item.assetName, WebGLLoadUtility.LoadPriority.WxSync, true, WebGLMemory.MemoryTag.Defualt);
                    if (null != asset)
                    {
                        item.asset = asset;
                        item.loadState = LoadState.Loaded;
                    }
                }
                if (item.loadState == LoadState.Loaded)
                {
                    needCount++;
                }
            }
            // With an empty dictionary 0 >= 0 holds, so the state is set to Loaded on the first
            // frame and ApplyAllAssets returns at once.
            if (needCount >= this.loadAssetDic.Count)
            {
                timelineAssetsLoadState = LoadState.Loaded;
                ApplyAllAssets();
            }
        }

        private void ApplyAllAssets()
        {
            if (this.loadAssetDic.Count <= 0)
            {
                return;
            }

            // 按照顺序把animationClip设置上去，直接使用PlayableAsset的Clip成员赋值
            for (var i = 0; i < tracks.Length; i++)
            {
                var track = tracks[i];
                if (track.trackType == TrackType.AnimationTrack)
                {
                    ApplyAnimationClips(track.trackObj as AnimationTrack, track);
                }
            }

            // 播放时长变化了需要刷新
            var director = GetComponentInChildren<PlayableDirector>();
            if (null != director)
            {
                // A director that is neither playing nor set to play on awake is left alone.
                if (director.playOnAwake || director.state == PlayState.Playing)
                {
                    director.Stop();
                    director.Play();
                }
            }
        }

        // 按Track顺序，依此赋值给TimeLine
        private void ApplyAnimationClips(AnimationTrack animationTrack, TrackItem trackItem)
        {
            // Assignments are made in place, so if an error stops the loop, the clips before it
            // keep their new assets.
            var clips = animationTrack.GetClips();
            int i = 0;
            foreach (var clip in clips)
            {
                // If there are more clips than ids, the remaining clips are left untouched.
                if (i >= trackItem.assetGuidStrIds.Length)
                {
                    WebGLLogs.LogError(WebGLLogType.Error_One, $"[TrimelineAssetAttach] 1 ApplyAllAssets，animtionClip使用出错，请重新收集资源, {this.gameObject.name}");
                    return;
                }
                var guidStrId = trackItem.assetGuidStrIds[i];
                AssetLoadItem assetItem;
                if (!this.loadAssetDic.TryGetValue(guidStrId, out assetItem))
                {
                    WebGLLogs.LogError(WebGLLogType.Error_One, $"[TrimelineAssetAttach] 2 ApplyAllAssets，animtionClip使用出错，请重新收集资源, {this.gameObject.name}");
                    return;
                }

                var playableAsset = clip.asset as AnimationPlayableAsset;
                playableAsset.clip = assetItem.asset as AnimationClip;
                i++;
            }
        }
    }
}
