/*
 * Caches assets loaded from asset bundles, one cache per instance, and moves each request through
 * bundle download (dependencies included), asset loading and later timed unloading. TryLoadAsset
 * records an AssetBundleItem and an AssetItem in abDic and puts them on wait queues indexed by
 * priority. Update must run every frame after Initialize: it unloads expired assets and idle
 * bundles, destroys deferred objects, drains download queues and then load queues from the highest
 * priority index down, and re-queues failed downloads. Per-frame budgets come from Setting and
 * from static counters shared by all instances, which ClearInEveryFrame resets. Callers pair
 * TryGetAsset with ReleaseAsset, and the resulting reference count and release time drive the
 * life-level aging that decides when an asset unloads.
 */
using System;
using System.Collections.Generic;
using SrpEngine.Modules;
using UnityEngine;
using UnityEngine.Events;

namespace SrpEngine.WebGL
{
    /// <summary>
    /// One instance serves a single asset type, fixed by Initialize. The code treats a larger
    /// LoadPriority value as more urgent: Update walks the queues from Count-1 down to 0, and
    /// priority changes only ever raise the value.
    /// </summary>
    public class WebGLAssetPools
    {
        /// <summary>
        /// 加载状态
        /// </summary>
        private enum LoadState
        {
            /// <summary>
            /// Default state of a pooled item after Clear. The unload scans drop items found in
            /// this state from their lists.
            /// </summary>
            None,                   //初始无效
            WaitLoad,               //正在等待加载
            Loading,                //正在加载AB中
            /// <summary>
            /// Used for both bundles and assets. On an asset, it makes UpdateUnloadAssets drop the
            /// item. On a bundle, TryLoadAsset re-queues it only when the caller passes
            /// isRetryDownloadAgain.
            /// </summary>
            LoadFail,               //加载失败
            LoadSucc,               //加载成功
            /// <summary>
            /// Set after WebGLBundleCache.TryAssetBundleUnloadFalse succeeds and assetBundle is set
            /// to null. Loaded assets stay usable, but a new asset request for this bundle
            /// re-queues a download in TryLoadAsset.
            /// </summary>
            LoadSuccButUnloadFlase, //加载成功，但AB被卸掉了
            /// <summary>
            /// Cancelled items stay linked in the queues. UpdateDownload, UpdateLoadAsset and the
            /// unload scans see this state and unlink them there.
            /// </summary>
            LoadBeCancel,           //被取消加载
        }

        /// <summary>
        /// AB包卸载优先级
        /// </summary>
        private enum UnloadPriority
        {
            SmallAsset,
            Normal,
            BigAsset,
            Prefab,
            AnimationClip,
            Die,
        }

        /// <summary>
        /// Pool用来计算每帧执行加载资源的数量
        /// </summary>
        public enum LimitCountGroup
        {
            /// <summary>
            /// Group indices address Setting.maxLoadCountInFrames and curLoadCountInFrames. Max is
            /// the number of groups and is not a group itself.
            /// </summary>
            Steal,
            Low,
            Middle,
            High,

            /// <summary>
            /// Maps to the largest per-frame cap, 20, through index Max-1 in the Setting
            /// constructor.
            /// </summary>
            Sync,
            Max,
        }

        /// <summary>
        /// Each pool is given the item's Clear method, so pooled objects return to their default
        /// field values. The dependency pool is static and shared by every WebGLAssetPools
        /// instance.
        /// </summary>
        private ObjectPool<AssetBundleItem> assetBundleObjectPool = new ObjectPool<AssetBundleItem>(l => { l.Clear(); });
        private static ObjectPool<DepAbItem> depABObjectPool = new ObjectPool<DepAbItem>(l => { l.Clear(); });
        private ObjectPool<AssetItem> assetObjectPool = new ObjectPool<AssetItem>(l => { l.Clear(); });

        /// <summary>
        /// The static counters below add up across all pool instances. The instance fields
        /// totalWaitDownloadCount and totalWaitLoadCount track the same events for this pool alone.
        /// </summary>
        public static int totalPoolWaitDownloadCount = 0; //过渡版统计
        public static int totalPoolWaitLoadCount = 0; //过渡版统计
        /// <summary>
        /// Cross-pool cap on asset loads per frame. UpdateLoadAsset applies it only to priorities
        /// below LogicSync, and only while isUseBudgetLimit is true.
        /// </summary>
        public static int maxTotalPoolsLoadCountInFrame = 20; //过渡版统计
        /// <summary>
        /// Reset by ClearInEveryFrame. Without that call the count keeps rising and the cross-pool
        /// cap stops low-priority loads for good.
        /// </summary>
        public static int curTotalPoolsLoadCountInFrame = 0; //过渡版统计
        /// <summary>
        /// Counts loaded assets whose unloadPolicy is not the enum default. UpdateLoadAsset
        /// increments it and UpdateUnloadAssets decrements it when such an asset unloads.
        /// </summary>
        public static int totalAssetMemPolicyCount = 0; //过渡版统计
        /// <summary>
        /// Tracks one requested asset inside a bundle. It is linked at once into a priority
        /// wait-load list and into waitUnloadAssetList, and it is reached by name through its
        /// owner's assets dictionary.
        /// </summary>
        private class AssetItem 
        {
            /// <summary>
            /// Back reference used by UpdateLoadAsset to reach the loaded AssetBundle and to update
            /// the owner's counters.
            /// </summary>
            public AssetBundleItem         ownABItem;
            public UnityEngine.Object      asset;
            /// <summary>
            /// Non-null only while an asynchronous load is in flight. UpdateLoadAsset clears it
            /// after reading the result, and TryChangeAssetLoadPriority switches to a synchronous
            /// load only while it is null.
            /// </summary>
            public AssetBundleRequest      assetBundleRequest;
            public LoadState               loadState;
            /// <summary>
            /// Index of the wait-load list that holds this item. It must stay equal to that index,
            /// because priority changes look the item up in waitLoadLists[loadPriority] before
            /// moving it.
            /// </summary>
            public WebGLLoadUtility.LoadPriority loadPriority;
            /// <summary>
            /// Tag under which mem is counted in WebGLMemory. TryChangeMemoryTag moves the size
            /// between tags, and InternalUnloadAsset subtracts it.
            /// </summary>
            public WebGLMemory.MemoryTag         memoryTag;

            public string                 bundleName;
            public string                 assetName;

            //LRU控制用
            public int                     refCount;
            /// <summary>
            /// Zero means the asset is in use or has never been released, and the unload scan skips
            /// it. Any other value is the frame time of the last release, from which the asset
            /// ages.
            /// </summary>
            public float                   lastReleaseTime;
            /// <summary>
            /// Time of the last experience gain. TryUpLifeLvel compares it with addExpLimitTime,
            /// which limits gains from frequent use.
            /// </summary>
            public float                   lastAddExpTime;
            /// <summary>
            /// Index into Setting.lifeLevelUpExps and lifeTimes. TryUpLifeLvel keeps it below the
            /// length of lifeLevelUpExps, so both four-element arrays stay in range.
            /// </summary>
            public short                   lifeLevel;
            /// <summary>
            /// Cumulative experience that is never reset while the item is live. It is compared
            /// with the cumulative thresholds in lifeLevelUpExps.
            /// </summary>
            public short                   lifeExp;

            //内存统计用
            public int                          mem;

            //资源的卸载策略
            public WebGLMemory.AssetUnloadPolicy unloadPolicy;
            
            /// <summary>
            /// 是否使用异步方式加载此资源
            /// </summary>
            public bool                    isAsyncLoad;

            /// <summary>
            /// 是否加载prefab lod资源
            /// </summary>
            public bool                    isLoadPrefabLod;

            //请求帧，用于统计
            public int                     reqFrame;

            /// <summary>
            /// clear casual member
            /// </summary>
            public void Clear()
            {                
                // Clear does not unload the asset or touch memory counters. Callers must finish
                // that accounting first, as UpdateUnloadAssets does before releasing the item to
                // the pool.
                ownABItem = null;
                asset = null;
                assetBundleRequest = null;
                loadState = LoadState.None;
                loadPriority = WebGLLoadUtility.LoadPriority.Steal;
                memoryTag = WebGLMemory.MemoryTag.Defualt;
                bundleName = String.Empty;
                assetName = String.Empty;
                refCount = 0;
                lastReleaseTime = 0;
                lastAddExpTime = 0f;
                lifeLevel = 0;
                lifeExp = 0;
                mem = 0;
                unloadPolicy = WebGLMemory.AssetUnloadPolicy.Normal;

                isAsyncLoad = false;
                isLoadPrefabLod = false;

                reqFrame = 0;
            }
        }
        
        /// <summary>
        /// One dependency bundle of an AssetBundleItem. It is pooled through the static
        /// depABObjectPool, and its loadState moves from WaitLoad to Loading in TryDownloadDepAB,
        /// then to LoadSucc or LoadFail in the download callback.
        /// </summary>
        private class DepAbItem
        {
            public string            bundleName;
            public AssetBundle       assetBundle;
            public LoadState         loadState;
            public void Clear()
            {
                bundleName = string.Empty;
                assetBundle = null;
                loadState = LoadState.None;
            }
        }

        /// <summary>
        /// AB包管理项
        /// 底层加载时，以此为核心
        /// </summary>
        private class AssetBundleItem 
        {
            /// <summary>
            /// Key in abDic and the name passed to WebGLBundleCache and WebGLLoadUtility for every
            /// cache and download call.
            /// </summary>
            public string                                   bundleName;
            /// <summary>
            /// Null until the download succeeds, and null again after an unload-false.
            /// UpdateLoadAsset skips every asset of the bundle while it is null.
            /// </summary>
            public AssetBundle                              assetBundle;   

            public LoadState                                loadState;  

            /// <summary>
            /// Keyed by asset name. UpdateUnloadABs releases the bundle once this dictionary is
            /// empty and asyncLoadingAssetCount is zero.
            /// </summary>
            public Dictionary<string, AssetItem>            assets = new Dictionary<string, AssetItem>(); //asset bundle 内的资源
            /// <summary>
            /// Non-empty dependencies block several actions: priority changes, cancellation,
            /// unload-false, and the automatic unload-false after the last asset loads.
            /// </summary>
            public List<DepAbItem>                          depAbItems = new List<DepAbItem>(0);          //父资源包依赖的资源包
            /// <summary>
            /// Number of BadError retries so far, compared with Setting.maxDownloadRetryCount in
            /// OnDownloadAssetBundleFail.
            /// </summary>
            public int                                      downloadRetryCount;
            /// <summary>
            /// Frame time at or after which UpdateRetryReqDownload returns the bundle to its
            /// download queue.
            /// </summary>
            public float                                    downloadNextRetryTime;
            public WebGLLoadUtility.LoadPriority                 loadPriority;

            /// <summary>
            /// Total assets in the bundle according to the manifest. When loadedAssetCount reaches
            /// it, the loading side treats the bundle as fully extracted and may unload-false it.
            /// </summary>
            public int                                     abAssetCount;            //asset总数
            public int                                     loadedAssetCount;        //成功加载回来的资源数量
            /// <summary>
            /// Stops UpdateUnloadABs from releasing or unload-falsing a bundle while an
            /// AssetBundleRequest on it is still running.
            /// </summary>
            public int                                     asyncLoadingAssetCount;  //>0的话证明里面还有异步加载中的Asset存在
            /// <summary>
            /// Zero means no asset has finished loading since the last reset. Both unload-false
            /// rules in UpdateUnloadABs require a positive value, and the low-memory rule measures
            /// idle time from it.
            /// </summary>
            public float                                   lastLoadAssetEndTime;    //最后asset被加载的时间

            /// <summary>
            /// GameObjects whose unload was deferred while the bundle still held its AssetBundle.
            /// They move to waitDelayDestroyList when the bundle is unload-falsed, and
            /// UpdateLoadAsset takes an object back out if the asset is loaded again first.
            /// </summary>
            public HashSet<UnityEngine.Object>                       delayDestorys = new HashSet<UnityEngine.Object>(); //延缓销毁的预设对象

            //请求帧与下载成功帧，用于统计
            public int                                     reqFrame;
            /// <summary>
            /// Frame of download success. Together with reqFrame, it splits a load's latency into
            /// download frames and load frames for the profiler.
            /// </summary>
            public int                                     reqSuccFrame;             

            public void CalcDepABItems()
            {
                // Old entries are released and returned to depABObjectPool first. The same
                // item is rebuilt here on re-download after UnloadFalse or failure.
                TryUnloadAllDepABs();
                // Count is read without a null check, so the manifest is expected to return a
                // list, possibly empty. An empty list leaves depAbItems empty, and
                // UpdateDownloadDepABs treats that as immediate success.
                var depArray = WebGLAssetBundleManifest.GetABDepList(this.bundleName);
                var depLength = depArray.Count;
                for(var i = 0; i < depLength; i++)
                {
                    var depName = depArray[i];
                    var newItem = depABObjectPool.Get();
                    newItem.bundleName = depName;
                    newItem.loadState = LoadState.WaitLoad;
                    depAbItems.Add(newItem);
                }
            }

            /// <summary>
            /// Only dependencies that reached LoadSucc hold a cache reference to release. Each
            /// entry goes back to the shared pool regardless of state, and the list is emptied.
            /// </summary>
            public void TryUnloadAllDepABs()
            {
                foreach(var depAbItem in depAbItems)
                { 
                    if (depAbItem.loadState == LoadState.LoadSucc)
                    {
                        WebGLBundleCache.ReleaseAssetBundle(depAbItem.bundleName);
                    }
                    depABObjectPool.Release(depAbItem);
                }
                depAbItems.Clear();
            }

            /// <summary>
            /// clear casual member
            /// </summary>
            public void Clear()
            {
                // Unlike TryUnloadAllDepABs, this reset releases no cache references. Bundle
                // references are released before the item returns to the pool, as UpdateUnloadABs
                // does.
                bundleName = String.Empty;
                assetBundle = null;
                loadState = LoadState.None;
                downloadRetryCount = 0;
                downloadNextRetryTime = 0;
                loadPriority = WebGLLoadUtility.LoadPriority.Steal;

                abAssetCount = 0; //asset总数
                loadedAssetCount = 0; //成功加载回来的资源数量
                asyncLoadingAssetCount = 0; //异步加载中的Asset数量
                lastLoadAssetEndTime = 0f; //最后asset被加载的时间               
                delayDestorys.Clear();

                reqFrame = 0;
                reqSuccFrame = 0;

                // Asset items are reset in place, and the dictionary is then emptied.
                foreach(var item in assets)
                {
                    item.Value.Clear();
                }
                assets.Clear();

                foreach(var item in depAbItems)
                {
                    depABObjectPool.Release(item); 
                }
                depAbItems.Clear();
            }
        }

        /// <summary>
        /// Per-pool tuning passed to Initialize. The constructor fills every array, and a project
        /// may overwrite any value after construction.
        /// </summary>
        public class Setting
        {
            /// <summary>
            /// 是否输出日志
            /// </summary>
            public bool isLog ;

            /// <summary>
            /// 每帧最大加载数
            /// </summary>
            public int maxTotalLoadCountInFrame = 10;

            /// <summary>
            /// 最大下载请求重试次数
            /// </summary>
            public int maxDownloadRetryCount = 30;

            /// <summary>
            /// 每个并发组每帧的最大加载数
            /// </summary>
            public int[] maxLoadCountInFrames;

            /// <summary>
            /// 加载优先级对应的并发组
            /// </summary>
            public LimitCountGroup[] inLimitCountGroups;

            /// <summary>
            /// 在全屏界面时，加载优先级对应的并发组
            /// </summary>
            public LimitCountGroup[] inLimitCountGroupsOnFullUI;

            /// <summary>
            /// 使用一次Asset增加的经验
            /// </summary>
            public short addExpOnUes = 10;

            /// <summary>
            /// 限制使用time增加经验的间隔
            /// </summary>
            public short addExpLimitTime = 5;

            /// <summary>
            /// AB包生存等级划分
            /// </summary>
            public short[] lifeLevelUpExps = { 50, 100, 200, 350 };

            /// <summary>
            /// 对应生存等级的生存时间
            /// </summary>
            public short[] lifeTimes = { 30, 60, 120, 180 };

            public bool isOnlyUseInAbMode = false;

            /// <summary>
            /// 是否为GameObject模式
            /// </summary>
            public bool isGameObject = false;

            /// <summary>
            /// 外部资源池回调
            /// </summary>
            public IAssetPool assetPool;

            /// <summary>
            /// 自动设置AB卸载为UnloadFalse的时间
            /// </summary>
            public int autoUnloadFalseInOverTime = 60;

            //加载请求方，用于统计
            public WebGLLoadUtility.LoadRequester loadRequester = WebGLLoadUtility.LoadRequester.Unknown;

            /// <summary>
            /// 构造方法，初始化
            /// </summary>
            public Setting()
            {
                //根据生存内存等级改变生命配置
                if (WebGLMemory.memoryCapacity == WebGLMemory.MemoryCapacity.Low)
                {
                    // Low capacity: life levels 0 to 3 last 120, 180, 240 and 300 time units of
                    // SRPTime.GetFrameTime. UpdateUnloadAssets compares these with the time
                    // elapsed since release. Any other capacity keeps the field initializer
                    // values.
                    lifeTimes[0] = 60*2;
                    lifeTimes[1] = 60*3;
                    lifeTimes[2] = 60*4;
                    lifeTimes[3] = 60*5;
                }
                else if (WebGLMemory.memoryCapacity == WebGLMemory.MemoryCapacity.Normal)
                {
                    lifeTimes[0] = 60*3;
                    lifeTimes[1] = 60*4;
                    lifeTimes[2] = 60*5;
                    lifeTimes[3] = 60*6;
                }
                else if (WebGLMemory.memoryCapacity == WebGLMemory.MemoryCapacity.High)
                {
                    // High capacity gives the longest lives: 240, 380, 700 and 1000.
                    lifeTimes[0] = 60*4;
                    lifeTimes[1] = 380;
                    lifeTimes[2] = 700;
                    lifeTimes[3] = 1000;
                }

                //默认的加载优先级并发组配置
                inLimitCountGroups = new LimitCountGroup[(int) WebGLLoadUtility.LoadPriority.Count];
                // Any LoadPriority slot not assigned below keeps the array default, the first enum
                // value, which is LimitCountGroup.Steal with a cap of 1.
                inLimitCountGroups[(int) WebGLLoadUtility.LoadPriority.Steal] = LimitCountGroup.Steal;
                //下载
                inLimitCountGroups[(int) WebGLLoadUtility.LoadPriority.ViewLowDownload] = LimitCountGroup.Low;
                inLimitCountGroups[(int) WebGLLoadUtility.LoadPriority.ViewMiddleDownload] = LimitCountGroup.Low;
                inLimitCountGroups[(int) WebGLLoadUtility.LoadPriority.ViewHighDownload] = LimitCountGroup.Low;
                //加载
                inLimitCountGroups[(int) WebGLLoadUtility.LoadPriority.ViewLowLoad] = LimitCountGroup.Middle;
                inLimitCountGroups[(int) WebGLLoadUtility.LoadPriority.ViewMiddleLoad] = LimitCountGroup.Middle;
                inLimitCountGroups[(int) WebGLLoadUtility.LoadPriority.ViewHighLoad] = LimitCountGroup.Middle;
                inLimitCountGroups[(int) WebGLLoadUtility.LoadPriority.ViewChangeLoad] = LimitCountGroup.Middle;
                
                // Item and role downloads and preloads use the High group, with up to 7 loads per
                // call by default.
                inLimitCountGroups[(int) WebGLLoadUtility.LoadPriority.Item20Download] = LimitCountGroup.High;
                inLimitCountGroups[(int) WebGLLoadUtility.LoadPriority.Role20Download] = LimitCountGroup.High;
                inLimitCountGroups[(int) WebGLLoadUtility.LoadPriority.Item20PreLoad] = LimitCountGroup.High;
                inLimitCountGroups[(int) WebGLLoadUtility.LoadPriority.Item30IdleLoad] = LimitCountGroup.High;
                inLimitCountGroups[(int) WebGLLoadUtility.LoadPriority.Role20PreLoad] = LimitCountGroup.High;
                //In All
                inLimitCountGroups[(int) WebGLLoadUtility.LoadPriority.Normal] = LimitCountGroup.Sync;
                // Sync-group priorities get the largest cap, 20. Priorities at or above LogicSync
                // bypass every budget check in UpdateLoadAsset.
                inLimitCountGroups[(int) WebGLLoadUtility.LoadPriority.LogicSync] = LimitCountGroup.Sync;
                inLimitCountGroups[(int) WebGLLoadUtility.LoadPriority.ViewHighSyncLoad] = LimitCountGroup.Sync;              
                inLimitCountGroups[(int) WebGLLoadUtility.LoadPriority.NormalShow] = LimitCountGroup.Sync;   

                //全屏界面时的配置
                inLimitCountGroupsOnFullUI = new LimitCountGroup[(int) WebGLLoadUtility.LoadPriority.Count];
                // Selected instead of inLimitCountGroups while
                // WebGLGameEngineEvent.isInFullScreenView is true. The view load priorities and
                // Item20Download drop to the Low group, and Role20PreLoad rises to Sync.
                inLimitCountGroupsOnFullUI[(int) WebGLLoadUtility.LoadPriority.Steal] = LimitCountGroup.Steal;
                //下载
                inLimitCountGroupsOnFullUI[(int) WebGLLoadUtility.LoadPriority.ViewLowDownload] = LimitCountGroup.Low;
                inLimitCountGroupsOnFullUI[(int) WebGLLoadUtility.LoadPriority.ViewMiddleDownload] = LimitCountGroup.Low;
                inLimitCountGroupsOnFullUI[(int) WebGLLoadUtility.LoadPriority.ViewHighDownload] = LimitCountGroup.Low;
                //加载
                inLimitCountGroupsOnFullUI[(int) WebGLLoadUtility.LoadPriority.ViewLowLoad] = LimitCountGroup.Low;
                inLimitCountGroupsOnFullUI[(int) WebGLLoadUtility.LoadPriority.ViewMiddleLoad] = LimitCountGroup.Low;
                inLimitCountGroupsOnFullUI[(int) WebGLLoadUtility.LoadPriority.ViewHighLoad] = LimitCountGroup.Low;
                inLimitCountGroupsOnFullUI[(int) WebGLLoadUtility.LoadPriority.ViewChangeLoad] = LimitCountGroup.Low;
                
                inLimitCountGroupsOnFullUI[(int) WebGLLoadUtility.LoadPriority.Item20Download] = LimitCountGroup.Low;
                inLimitCountGroupsOnFullUI[(int) WebGLLoadUtility.LoadPriority.Role20Download] = LimitCountGroup.High;
                inLimitCountGroupsOnFullUI[(int) WebGLLoadUtility.LoadPriority.Item20PreLoad] = LimitCountGroup.High;
                inLimitCountGroupsOnFullUI[(int) WebGLLoadUtility.LoadPriority.Item30IdleLoad] = LimitCountGroup.High;
                inLimitCountGroupsOnFullUI[(int) WebGLLoadUtility.LoadPriority.Role20PreLoad] = LimitCountGroup.Sync;

                inLimitCountGroupsOnFullUI[(int) WebGLLoadUtility.LoadPriority.Normal] = LimitCountGroup.Sync;
                inLimitCountGroupsOnFullUI[(int) WebGLLoadUtility.LoadPriority.LogicSync] = LimitCountGroup.Sync;
                inLimitCountGroupsOnFullUI[(int) WebGLLoadUtility.LoadPriority.ViewHighSyncLoad] = LimitCountGroup.Sync;
                inLimitCountGroupsOnFullUI[(int) WebGLLoadUtility.LoadPriority.NormalShow] = LimitCountGroup.Sync;
                
                //以下是默认配置，项目可以覆盖掉
                //1. 每帧的请求总量可以在这里修改
                maxTotalLoadCountInFrame = 10;

                //2. 每个并发组每帧的加载数量
                maxLoadCountInFrames = new int[5];
                // Index Max-1 is the Sync group, so the array of five holds caps of Steal 1, Low
                // 3, Middle 5, High 7 and Sync 20.
                maxLoadCountInFrames[(int) LimitCountGroup.Max - 1] = 20;
                maxLoadCountInFrames[(int) LimitCountGroup.High] = 7;
                maxLoadCountInFrames[(int) LimitCountGroup.Middle] = 5;
                maxLoadCountInFrames[(int) LimitCountGroup.Low] = 3;
                // Index 0 is LimitCountGroup.Steal.
                maxLoadCountInFrames[0] = 1;
            }
        }

        /// <summary>
        /// 外部资源池接口
        /// </summary>
        public interface IAssetPool
        {
            /// <summary>
            /// Called after an asset finishes loading. The AssetBundle is passed as well, so the
            /// receiver may keep its own cache.
            /// </summary>
            void OnLoadAsset(string bundleName, string assetName, AssetBundle assetBundle, UnityEngine.Object asset);
            /// <summary>
            /// Returning false ends the current UpdateUnloadAssets pass. The remaining items are
            /// scanned on later frames.
            /// </summary>
            bool CanUnloadAsset(string bundleName, string assetName, UnityEngine.Object asset);
            /// <summary>
            /// Called before InternalUnloadAsset destroys or unloads the object.
            /// </summary>
            void OnUnloadAsset(string bundleName, string assetName, UnityEngine.Object asset);
        }

        /// <summary>
        /// AB包管理对象实例
        /// </summary>
        private Dictionary<string, AssetBundleItem> abDic = new Dictionary<string, AssetBundleItem>();

        /// <summary>
        /// 加载失败记录
        /// </summary>
        private HashSet<string> editorLoadFailSet = new HashSet<string>();

        /// <summary>
        /// 等待下载的队列
        /// </summary>
        private LinkedList<AssetBundleItem>[] waitDownloadList;

        /// <summary>
        /// 下载失败队列
        /// </summary>
        private List<AssetBundleItem> downloadFailList = new List<AssetBundleItem>();

        /// <summary>
        ///等待加载AB内的Asset队列
        /// </summary>
        private LinkedList<AssetItem>[] waitLoadLists;

        //当前被加载的Asset列表
        private LinkedList<AssetItem> waitUnloadAssetList = new LinkedList<AssetItem>();
        /// <summary>
        /// Round-robin cursor that keeps its place across frames. Null means the next
        /// UpdateUnloadAssets call restarts at the head of the list.
        /// </summary>
        private LinkedListNode<AssetItem> unloadAssetIter = null;

        //当前被加载的AB列表
        private LinkedList<AssetBundleItem> waitUnloadABList = new LinkedList<AssetBundleItem>();
        /// <summary>
        /// Same cursor scheme, for waitUnloadABList in UpdateUnloadABs.
        /// </summary>
        private LinkedListNode<AssetBundleItem> unloadABIter = null;

        //延缓销毁资源名录
        private List<UnityEngine.Object> waitDelayDestroyList = new List<UnityEngine.Object>();

        //统计数据
        public int assetCount = 0; //缓冲的资源数量
        /// <summary>
        /// Sum of mem over assets currently loaded in this pool. UpdateLoadAsset adds to it and
        /// UpdateUnloadAssets subtracts.
        /// </summary>
        public int assetSize = 0; //缓冲的资源大小

        /// <summary>
        /// Unlike the instance totals below, these static totals add up across all pools and are
        /// reset only by DestroyGlobalPoolData.
        /// </summary>
        public static int totalPoolLoadAssetTimes = 0; //加载资源次数
        public static int totalPoolLoadAssetSize = 0; //资源总大小
        public int totalLoadAssetTimes = 0; //加载资源次数
        public int totalLoadAssetSize = 0; //资源总大小        

        /// <summary>
        /// Passed to LoadAsset and LoadAssetAsync, so every asset in this pool is loaded as this
        /// type.
        /// </summary>
        private Type assetType; //资源类型

        //控制每帧的加载并发数
        private int[] curLoadCountInFrames; //当前加载数
        /// <summary>
        /// Loads started in the current Update pass. It is reset only when loads are pending, and
        /// TryLoadAsset's immediate loads add to it too.
        /// </summary>
        private int curTotalLoadCount; //当前加载总数
        /// <summary>
        /// Bundles queued in waitDownloadList. When it is zero, Update skips the download loop
        /// entirely.
        /// </summary>
        public int totalWaitDownloadCount; //当前需要下载总数
        public int totalWaitLoadCount; //当前需要加载总数
        /// <summary>
        /// Read without null checks throughout, so Initialize must run before any other call.
        /// </summary>
        private Setting setting;

        /// <summary>
        /// Cleared by Destroy. Download callbacks that arrive later check it and release the bundle
        /// they received.
        /// </summary>
        private bool isInitialized;

        /// <summary>
        /// Must run before Update or TryLoadAsset. It allocates one download queue and one load
        /// queue per LoadPriority value and registers the unload-policy listener.
        /// </summary>
        public void Initialize(Type assetType, Setting setting)
        {
            isInitialized = true;
            this.assetType = assetType;
            this.setting = setting;
            assetCount = 0;
            // One counter per group, indexed by LimitCountGroup.
            curLoadCountInFrames = new int[(int) LimitCountGroup.Max];
            
            waitDownloadList = new LinkedList<AssetBundleItem>[(int) WebGLLoadUtility.LoadPriority.Count];
            for (int i = 0; i < waitDownloadList.Length; i++)
            {
                waitDownloadList[i] = new LinkedList<AssetBundleItem>();
            }

            waitLoadLists = new LinkedList<AssetItem>[(int) WebGLLoadUtility.LoadPriority.Count];
            for (int i = 0; i < waitLoadLists.Length; i++)
            {
                waitLoadLists[i] = new LinkedList<AssetItem>();
            }

            // Lets policy changes made elsewhere update an AssetItem that is already cached.
            WebGLBaseRes.SetAssetPolicyChangeAction(OnAssetDestroyPolicyChange);
        }

        /// <summary>
        /// 监听到底层配置出现变化
        /// </summary>
        private void OnAssetDestroyPolicyChange(string abName, string assetName, WebGLMemory.AssetUnloadPolicy policy)
        {
            // Unknown bundles or assets are ignored. A later load reads the current policy through
            // GetAssetUnloadPolicy in TryLoadAsset.
            AssetBundleItem abItem;
            if (abDic.TryGetValue(abName, out abItem))
            {
                AssetItem assetItem;
                if (abItem.assets.TryGetValue(assetName, out assetItem))
                {
                    if (null != assetItem)
                    {
                        assetItem.unloadPolicy = policy;
                    }
                }
            }
        }

        /// <summary>
        /// 销毁全局的统计数据
        /// </summary>
        public static void DestroyGlobalPoolData()
        {
            // Also turns the load budget back on, since isUseBudgetLimit is static and may have
            // been switched off.
            isUseBudgetLimit = true;
            totalPoolWaitDownloadCount = 0; //过渡版统计
            totalPoolWaitLoadCount = 0; //过渡版统计
            totalAssetMemPolicyCount = 0; //过渡版统计
            
            totalPoolLoadAssetTimes = 0; //加载资源次数
            totalPoolLoadAssetSize = 0; //资源总大小
        }

        /// <summary>
        /// After Destroy the pool refuses TryLoadAsset and Update until Initialize runs again.
        /// Pending download callbacks release whatever bundle they bring back.
        /// </summary>
        public void Destroy()
        {
            isInitialized = false;
            // Each bundle and dependency in LoadSucc holds one WebGLBundleCache reference,
            // released here before the dictionary is dropped.
            foreach (var abItem in abDic.Values)
            {
                if (abItem.loadState == LoadState.LoadSucc)
                {
                    WebGLBundleCache.ReleaseAssetBundle(abItem.bundleName);
                }
                foreach (var depAbItem in abItem.depAbItems)
                {
                    if (depAbItem.loadState == LoadState.LoadSucc)
                    {
                        WebGLBundleCache.ReleaseAssetBundle(depAbItem.bundleName);
                    }
                }
            }
            // Loaded asset objects are neither unloaded nor given to IAssetPool here, and pooled
            // items are not returned to their pools.
            abDic.Clear();
            editorLoadFailSet.Clear();
            // Queues are set to null, not cleared. Initialize must allocate them again before any
            // queue access.
            waitDownloadList = null;
            waitLoadLists = null;

            waitUnloadAssetList.Clear();
            waitUnloadABList.Clear();
            unloadAssetIter = null;
            unloadABIter = null;

            waitDelayDestroyList.Clear();

            downloadFailList.Clear();
            assetCount = 0; //缓冲的资源数量
            assetSize = 0; //缓冲的资源大小
            curLoadCountInFrames = null;
            curTotalLoadCount = 0;
            totalWaitDownloadCount = 0;
            totalWaitLoadCount = 0;
        }

        /// <summary>
        /// Read-only lookup: unlike TryGetAsset, it does not change refCount, release time or life
        /// level. Null means unknown or not yet loaded.
        /// </summary>
        public UnityEngine.Object DetectionAsset(string bundleName, string assetName)
        {
            // Empty or null names return null before the dictionary lookup.
            if (string.IsNullOrEmpty(bundleName) || string.IsNullOrEmpty(assetName))
            {
                return null;
            }

            AssetBundleItem abItem;
            if (!abDic.TryGetValue(bundleName, out abItem))
            {
                return null;
            }

            AssetItem assetItem;
            if (abItem.assets.TryGetValue(assetName, out assetItem))
            {
                return assetItem.asset;
            }
            return null;
        }

        /// <summary>
        /// 查询资源是否存在
        /// </summary>
        public bool IsExistsAsset(string bundleName, string assetName)
        {
            if (string.IsNullOrEmpty(bundleName) || string.IsNullOrEmpty(assetName))
            {
                return false;
            }

            AssetBundleItem abItem;
            if (!abDic.TryGetValue(bundleName, out abItem))
            {
                return false;
            }

            AssetItem assetItem;
            if (!abItem.assets.TryGetValue(assetName, out assetItem) || null == assetItem.asset)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// 查询是否加载失败
        /// </summary>
        public bool IsLoadAssetFail(string bundleName, string assetName)
        {
            // No empty-name guard here, so callers must pass non-null names to the dictionary
            // lookup.
            AssetBundleItem abItem;
            if (!abDic.TryGetValue(bundleName, out abItem))
            {
                return false;
            }

            AssetItem assetItem;
            if (!abItem.assets.TryGetValue(assetName, out assetItem))
            {
                return false;
            }
            // True when either the bundle download or the asset load has failed. An asset never
            // requested returns false.
            return abItem.loadState == LoadState.LoadFail || assetItem.loadState == LoadState.LoadFail;
        }

        /// <summary>
        /// 资源获取，没有则加载
        /// </summary>
        public UnityEngine.Object TryGetOrLoadAsset(string bundleName, string assetName, WebGLLoadUtility.LoadPriority loadPriority, bool isRetryDownloadAgain, WebGLMemory.MemoryTag memoryTag = WebGLMemory.MemoryTag.Defualt)
        {
            // A hit counts as a use: refCount rises and the caller must later call ReleaseAsset.
            var asset = TryGetAsset(bundleName, assetName);
            if (null != asset)
            {
                AssetBundleItem abItem;
                if (abDic.TryGetValue(bundleName, out abItem))
                {
                    AssetItem assetItem;
                    if (abItem.assets.TryGetValue(assetName, out assetItem))
                    {
                        // The memory tag of the latest caller wins, and its size moves to that
                        // tag.
                        TryChangeMemoryTag(assetItem, memoryTag);
                    }
                }
                return asset;
            }

            //未加载则发起加载
            if (TryLoadAsset(bundleName, assetName, loadPriority, isRetryDownloadAgain, memoryTag))
            {
                // Succeeds in the same call only when the immediate path in TryLoadAsset finished
                // the load, for example for a high-priority synchronous load of a cached bundle.
                // Otherwise null is returned and the asset arrives in a later Update.
                asset = TryGetAsset(bundleName, assetName);
            }
            return asset;
        }

        /// <summary>
        /// 获取资源，获取不到空
        /// </summary>
        public UnityEngine.Object TryGetAsset(string bundleName, string assetName)
        {
            // Returns null for names never requested and for assets still loading. In both cases
            // refCount is left untouched.
            if (string.IsNullOrEmpty(bundleName) || string.IsNullOrEmpty(assetName))
            {
                return null;
            }

            AssetBundleItem abItem;
            if (!abDic.TryGetValue(bundleName, out abItem))
            {
                return null;
            }

            AssetItem assetItem;
            if (!abItem.assets.TryGetValue(assetName, out assetItem) || null == assetItem.asset)
            {
                return null;
            }

            // Each successful get must be matched by one ReleaseAsset. While refCount is above
            // zero, UpdateUnloadAssets skips the asset.
            assetItem.refCount++; //增加计数
            // Zero marks the asset as in use, so it stops aging until ReleaseAsset stamps a new
            // release time.
            assetItem.lastReleaseTime = 0; //清0 
            // Use also earns life experience, limited by addExpLimitTime. Higher levels last
            // longer after release.
            TryUpLifeLvel(assetItem); //调整当前使用生命值
            (WebGLProfiles.GetProfile(WebGLProfileType.WebGLAssetProfile) as WebGLAssetProfile).OnUseAsset(bundleName, assetName);
            return assetItem.asset;
        }

        /// <summary>
        /// 释放资源，等级降低
        /// </summary>
        public void ReleaseAsset(string bundleName, string assetName)
        {
            // Releases for unknown or unloaded assets are ignored silently.
            if (string.IsNullOrEmpty(bundleName) || string.IsNullOrEmpty(assetName))
            {
                return;
            }

            AssetBundleItem abItem;
            if (abDic.TryGetValue(bundleName, out abItem))
            {
                AssetItem assetItem;
                if (abItem.assets.TryGetValue(assetName, out assetItem) && null != assetItem.asset)
                {
                    // The asset begins to age from the release time even when other references
                    // remain, although the unload scan waits for refCount to reach zero.
                    assetItem.refCount--;
                    assetItem.lastReleaseTime = SRPTime.GetFrameTime();
                    if (assetItem.refCount < 0)
                    {
                        Debug.LogErrorFormat("[WebGLAssetPools] BigBug!!! {0} {1}，引用小于0", bundleName,
                            assetName);
                    }
                }
            }
        }

        /// <summary>
        /// 尝试改变下载优先级
        /// </summary>
        public void TryChangeLoadPriority(string bundleName, string assetName, WebGLLoadUtility.LoadPriority newLoadPriority)
        {
            // Raises only. A lower or equal priority changes nothing on the bundle or the asset.
            if (string.IsNullOrEmpty(bundleName) || string.IsNullOrEmpty(assetName))
            {
                return;
            }

            AssetBundleItem abItem;
            if (abDic.TryGetValue(bundleName, out abItem))
            {
                // The bundle and the asset are raised separately, because the bundle may be shared
                // by assets requested at other priorities.
                TryChangeABLoadPriority(abItem, newLoadPriority);
            }

            AssetItem assetItem;
            // The null check covers the case where the bundle was not in abDic.
            if (null != abItem  && abItem.assets.TryGetValue(assetName, out assetItem))
            {
                TryChangeAssetLoadPriority(assetItem, newLoadPriority);
            }
        }

        /// <summary>
        /// Only bundles without dependencies are moved. A bundle with dependencies keeps its queue
        /// and its priority.
        /// </summary>
        private void TryChangeABLoadPriority(AssetBundleItem abItem, WebGLLoadUtility.LoadPriority newLoadPriority)
        {
            if (newLoadPriority > abItem.loadPriority)
            {
                if (abItem.depAbItems.Count <= 0)
                {
                    //尝试改变下载优先级
                    var oldLoadPriority = abItem.loadPriority;
                    // A waiting bundle is moved from waitDownloadList[old] to the tail of
                    // waitDownloadList[new], so the next UpdateDownload pass at that priority
                    // meets it.
                    if (LoadState.WaitLoad == abItem.loadState)
                    {
                        //等待下载状态时，改变等待下载列表的优先级
                        if (waitDownloadList[(int) oldLoadPriority].Contains(abItem))
                        {
                            //从旧优先级的下载队列移除
                            waitDownloadList[(int) oldLoadPriority].Remove(abItem);

                            //设置新优先级
                            abItem.loadPriority = newLoadPriority;

                            //加入新优先级的下载队列
                            waitDownloadList[(int) newLoadPriority].AddLast(abItem);
                        }
                    }
                    else if (LoadState.Loading == abItem.loadState)
                    {
                        //下载中只需要关注正在下载	
                        WebGLLoadUtility.TryChangeDownloadPriority(abItem.bundleName, newLoadPriority);
                    }
                }
            }
        }

        /// <summary>
        /// Raises only, and only moves an item still in WaitLoad. Items already Loading keep their
        /// old loadPriority.
        /// </summary>
        private void TryChangeAssetLoadPriority(AssetItem assetItem, WebGLLoadUtility.LoadPriority newLoadPriority)
        {
            //要大于当前加载优先级
            if (newLoadPriority > assetItem.loadPriority)
            {
                //req as sync
                if (newLoadPriority >= WebGLLoadUtility.LoadPriority.Role20PreLoad && null == assetItem.assetBundleRequest)
                {
                    // Switches to a synchronous load, but only when no asynchronous request has
                    // started. A started request must finish, because asyncLoadingAssetCount was
                    // already raised for it.
                    assetItem.isAsyncLoad = false;
                }

                //尝试改变加载优先级
                var oldLoadPriority = assetItem.loadPriority;
                // The Contains check is a linear scan of the old list. The item is moved only if
                // it is actually queued there.
                if (LoadState.WaitLoad == assetItem.loadState && waitLoadLists[(int) oldLoadPriority].Contains(assetItem))
                {
                    //移出旧优先级的列表
                    waitLoadLists[(int) oldLoadPriority].Remove(assetItem);

                    //设置新优先级
                    assetItem.loadPriority = newLoadPriority;

                    //加入新优先级的列表
                    waitLoadLists[(int) newLoadPriority].AddLast(assetItem);

                    //profile                
                    (WebGLProfiles.GetProfile(WebGLProfileType.WebGLLoadProfile) as WebGLLoadProfile).ChangeLoadPriority(
                        assetItem.bundleName, assetItem.assetName, assetItem.loadPriority);
                }
            }
        }

        /// <summary>
        /// The size is subtracted from the old tag before it is added to the new one, so each
        /// asset's mem is counted under exactly one tag.
        /// </summary>
        private void TryChangeMemoryTag(AssetItem assetItem, WebGLMemory.MemoryTag memoryTag)
        {
            if (assetItem.memoryTag != memoryTag)
            {
                WebGLMemory.DecMemoryTagSize(assetItem.memoryTag, assetItem.mem, assetItem.assetName);
                assetItem.memoryTag = memoryTag;
                WebGLMemory.IncMemoryTagSize(assetItem.memoryTag, assetItem.mem, assetItem.assetName);
            }
        }

        /// <summary>
        /// 如果在等待队列中，可以取消
        /// </summary>
        public void TryCancleLoadAsset(string bundleName, string assetName)
        {
            // No empty-name guard, so callers must pass non-null names.
            AssetBundleItem abItem;
            if (!abDic.TryGetValue(bundleName, out abItem))
            {
                return;
            }

            AssetItem assetItem;
            // Only pending requests can be cancelled. Loaded assets are left to ReleaseAsset and
            // the unload scan.
            if (abItem.assets.TryGetValue(assetName, out assetItem) && (assetItem.loadState == LoadState.WaitLoad || assetItem.loadState == LoadState.Loading))
            {
                // Asynchronous loads are not cancelled, because an AssetBundleRequest may already
                // be counted in asyncLoadingAssetCount.
                if (!assetItem.isAsyncLoad)
                {
                    //只取消同步加载的资源
                    assetItem.loadState = LoadState.LoadBeCancel;
                    // The item leaves the dictionary but stays in its wait-load list and in
                    // waitUnloadAssetList. UpdateLoadAsset and UpdateUnloadAssets unlink it
                    // through its LoadBeCancel state.
                    abItem.assets.Remove(assetName);
                }                
            }

            //asset清空，且无依赖包时取消AB的加载
            if (abItem.assets.Count <= 0)
            {
                // The bundle itself is cancelled only when no asset requests remain, its download
                // has not finished, and it has no dependencies.
                if (abItem.loadState == LoadState.WaitLoad ||
                    abItem.loadState == LoadState.Loading)
                {
                    if (abItem.depAbItems.Count <= 0)
                    {
                        if (abItem.loadState == LoadState.Loading)
                        {
                            // A bundle already in flight must have its download cancelled. A
                            // waiting bundle is dropped later by UpdateDownload, which sees
                            // LoadBeCancel.
                            WebGLLoadUtility.CancleDownload(abItem.bundleName, setting.loadRequester);
                        }
                        abItem.loadState = LoadState.LoadBeCancel;
                        // Because the entry leaves abDic, a new request for the same bundle builds
                        // a fresh AssetBundleItem while the cancelled one is unlinked from its
                        // queues.
                        abDic.Remove(bundleName);
                    }
                }
            }
        }

        /// <summary>
        /// 加载资源
        /// </summary>
        public bool TryLoadAsset(string bundleName, string assetName, WebGLLoadUtility.LoadPriority loadPriority,
            bool isRetryDownloadAgain, WebGLMemory.MemoryTag memoryTag = WebGLMemory.MemoryTag.Defualt)
        {
            // Returns true when this call queued something new or re-queued a download, and always
            // for priorities at or above Role20PreLoad. It returns false for rejected input,
            // already loaded assets and pending requests that needed no new work.
            if (!isInitialized || string.IsNullOrEmpty(bundleName) || string.IsNullOrEmpty(assetName))
            {
                return false;
            }

            var lzmaName = string.Empty;
            int fileSize;
            string url;
            // When the flag is set and the manifest maps the bundle to the login-attach LZMA
            // package, the request is refused with false.
            if (WebGLLoadUtility.isOffDownloadLoginAttachLzma && WebGLAssetBundleManifest.TryGetInfo(bundleName, out url, out fileSize, out lzmaName))
            {
                if (lzmaName == WebGLLzmaBundles.loginAttachresLzma)
                {
                    //屏蔽登录附加资源的加载
                    return false;
                }
            }
            bool isNewReq = false;
            // Two baselines: the bundle's existing priority and the asset's existing priority.
            // Later steps raise each one only if the new request is higher.
            var tmpToDoIncreasePriority = loadPriority; //AB当前的优先级
            var newLoadPriority = loadPriority; //Asset当前的优先级
            AssetBundleItem abItem;
            if (!abDic.TryGetValue(bundleName, out abItem))
            {
                // First request for this bundle: a pooled item is registered in WaitLoad, queued
                // for download at the requested priority, and added to the unload scan list.
                abItem = assetBundleObjectPool.Get();
                abItem.bundleName = bundleName;
                abItem.loadPriority = loadPriority;                
                
                abDic.Add(bundleName, abItem);
                abItem.loadState = LoadState.WaitLoad;
                // Dependencies are listed before the first UpdateDownload, which must finish them
                // before the bundle's own download starts.
                abItem.CalcDepABItems(); //依赖计算后会转入等待加载队列
                
                // Sets the threshold that loadedAssetCount must reach before the bundle counts as
                // fully extracted.
                abItem.abAssetCount = WebGLAssetBundleManifest.GetABAssetCount(abItem.bundleName); 
                abItem.reqFrame = SRPTime.GetFrameCount();
                waitDownloadList[(int) loadPriority].AddLast(abItem);
                totalPoolWaitDownloadCount++; //供过渡版统计使用
                totalWaitDownloadCount++;
                waitUnloadABList.AddLast(abItem);
                isNewReq = true;
            }
            else
            {
                //记录AB已有的优先级，用于后续提升
                tmpToDoIncreasePriority = abItem.loadPriority;
            }

            AssetItem assetItem;
            if (!abItem.assets.TryGetValue(assetName, out assetItem))
            {
                // First request for this asset: a pooled item is queued for loading and linked
                // into waitUnloadAssetList. It loads once its bundle's assetBundle is present.
                assetItem = assetObjectPool.Get();
                assetItem.refCount = 0;
                assetItem.asset = null;
                assetItem.ownABItem = abItem;                
                assetItem.loadState = LoadState.WaitLoad;
                assetItem.bundleName = bundleName;
                assetItem.assetName = assetName;
                assetItem.loadPriority = loadPriority;
                assetItem.memoryTag = memoryTag;
                // The policy is read from the base resources at request time.
                // OnAssetDestroyPolicyChange keeps it current afterwards.
                assetItem.unloadPolicy = WebGLBundleCache.baseRes.GetAssetUnloadPolicy(bundleName, assetName);
                //Steal级，或GameObject模式下的低优先级使用异步加载
                if (loadPriority == WebGLLoadUtility.LoadPriority.Steal ||
                    (
                        setting.isGameObject &&
                        loadPriority <= WebGLLoadUtility.LoadPriority.ViewHighLoad
                    ))
                {
                    // Bundles flagged as not-to-be-destroyed stay synchronous even at Steal
                    // priority.
                    if (!WebGLBundleCache.IsBundleDontDestory(bundleName))
                    {
                        assetItem.isAsyncLoad = true;
                    }
                }

                //直接加载Prefab Lod
                if (setting.isGameObject && loadPriority != WebGLLoadUtility.LoadPriority.LogicSync && UILods.IsNeedLoadPrefabLod(bundleName, assetName))
                {
                    // UpdateLoadAsset holds this asset, and the rest of its list, until UILods
                    // reports the prefab LOD complete.
                    assetItem.isLoadPrefabLod = true;
                }

                // Reset to zero so the unload-false rules in UpdateUnloadABs wait until this new
                // asset has finished loading.
                abItem.lastLoadAssetEndTime = 0f;
                abItem.assets.Add(assetName, assetItem);

                assetItem.reqFrame = SRPTime.GetFrameCount();
                waitLoadLists[(int) loadPriority].AddLast(assetItem);
                totalPoolWaitLoadCount++; //供过渡版统计使用
                totalWaitLoadCount++;
                // Linked at request time, so the unload scan also meets items that are still
                // pending, failed or cancelled, and removes the last two.
                waitUnloadAssetList.AddLast(assetItem);
                isNewReq = true;

                //profile
                (WebGLProfiles.GetProfile(WebGLProfileType.WebGLLoadProfile) as WebGLLoadProfile).OnLoadStart(bundleName, assetName,
                    assetItem.loadPriority, assetItem.isAsyncLoad);

                //高优先级的资源，请求打断立即加载
                if (setting.isGameObject && loadPriority >= WebGLLoadUtility.LoadPriority.LogicSync)
                {
                    // Runs only in GameObject mode for requests at or above LogicSync.
                    UIViewStealLoad.OnLoad(bundleName, assetName);
                }

            }
            else
            {
                //记录优先级
                newLoadPriority = assetItem.loadPriority;
            }

            //已加载
            if (null != assetItem.asset)
            {
                // An asset already loaded needs no work. The caller gets false and should use
                // TryGetAsset.
                return false;
            }

            //是否需要重新下载
            if (LoadState.LoadSuccButUnloadFlase == abItem.loadState ||
                (LoadState.LoadFail == abItem.loadState && isRetryDownloadAgain))
            {
                // A bundle that was unload-falsed, or failed with retry requested, re-enters the
                // download path. Its dependencies are rebuilt and it is queued at this request's
                // priority.
                abItem.loadState = LoadState.WaitLoad;
                abItem.CalcDepABItems();
                waitDownloadList[(int) loadPriority].AddLast(abItem);
                totalPoolWaitDownloadCount++; //供过渡版统计使用
                totalWaitDownloadCount++;
                waitUnloadABList.AddLast(abItem);
                isNewReq = true;
            }

            //尝试提升下载优先级
            if (loadPriority > tmpToDoIncreasePriority)
            {
                // Raises the bundle only if this request is more urgent than the priority recorded
                // before the call.
                TryChangeABLoadPriority(abItem, loadPriority);
            }

            //尝试提升加载优先级
            if (loadPriority > newLoadPriority)
            {
                // Example: an asset queued at ViewLowLoad and requested again at ViewHighLoad
                // moves to the ViewHighLoad wait list.
                TryChangeAssetLoadPriority(assetItem, loadPriority);
            }

            if (isNewReq && assetItem.isLoadPrefabLod)
            {
                // Starts the LOD load only when this call created or re-queued work, so repeated
                // requests do not start it again.
                UILods.TryLoadPrefabLod(assetItem.bundleName, assetItem.assetName, assetItem.loadPriority);
            }
            
            //优先级够了就立即加载
            if (loadPriority >= WebGLLoadUtility.LoadPriority.Role20PreLoad)
            {
                // Urgent requests do not wait for Update: this priority's download and load queues
                // are processed now, which may finish a synchronous load within this call.
                isNewReq = true;
                //立即下载						
                UpdateDownload(waitDownloadList[(int) loadPriority], loadPriority);
                //立即加载
                UpdateLoadAsset(waitLoadLists[(int) loadPriority], loadPriority);
            }

            return isNewReq;//如果是新发起的添加该设置true
        }

        /// <summary>
        /// Must run once per frame, across all pools, so that maxTotalPoolsLoadCountInFrame limits
        /// each frame and not the whole run.
        /// </summary>
        public static void ClearInEveryFrame()
        {
            curTotalPoolsLoadCountInFrame = 0; //过渡版统计
        }

        /// <summary>
        /// Asset加载逻辑每帧必须要调用这个函数
        /// </summary>
        public void Update()
        {
            // Update before Initialize, or after Destroy, does nothing.
            if (!isInitialized)
            {
                return;
            }

            // Unloading runs before loading, so expired assets and idle bundles are cleared before
            // this frame's new loads start.
            UpdateUnloadAssets();

            UpdateUnloadABs();

            UpdateDelayDestroys();

            if (totalWaitDownloadCount > 0)
            {
                // Priorities are drained from the highest index down, so urgent downloads are
                // issued before lower ones in the same frame.
                for (int i = (int) WebGLLoadUtility.LoadPriority.Count - 1; i >= 0; i--)
                {
                    var curDownload = (WebGLLoadUtility.LoadPriority) i;
                    UpdateDownload(waitDownloadList[i], curDownload);
                }
            }

            if (totalWaitLoadCount > 0)
            {
                // One shared total for the whole pass. Once it reaches maxTotalLoadCountInFrame,
                // the remaining priorities below LogicSync are skipped.
                curTotalLoadCount = 0;
                for (int i = (int) WebGLLoadUtility.LoadPriority.Count - 1; i >= 0; i--)
                {
                    var curLoad = (WebGLLoadUtility.LoadPriority) i;
                    // Priorities at or above LogicSync still run after the total cap is reached.
                    // UpdateLoadAsset also exempts them from its own checks.
                    if (isUseBudgetLimit && curLoad < WebGLLoadUtility.LoadPriority.LogicSync && curTotalLoadCount >= setting.maxTotalLoadCountInFrame)
                    {
                        continue;
                    }
                    UpdateLoadAsset(waitLoadLists[i], curLoad);
                }
            }

            // Runs last, so a bundle due for retry joins its queue now and is downloaded in the
            // next frame's pass.
            UpdateRetryReqDownload();
        }

        /// <summary>
        /// The queue is strictly first-in first-out: a head bundle still waiting for dependencies
        /// blocks every bundle behind it at the same priority until the dependencies finish.
        /// </summary>
        private void UpdateDownload(LinkedList<AssetBundleItem> waitDownloadQueue, WebGLLoadUtility.LoadPriority loadPriority)
        {
            while (waitDownloadQueue.Count > 0)
            {
                // The head is peeked and dequeued only after its dependencies resolve.
                var item = waitDownloadQueue.First.Value;

                //先更新依赖
                var isDepABsFinish = UpdateDownloadDepABs(item);
                // Dependency downloads are still running. The loop stops and the head is checked
                // again on the next call.
                if (isDepABsFinish == LoadState.Loading)
                {
                    break;
                }

                // Both wait counters drop once per dequeued bundle, whatever the outcome below.
                waitDownloadQueue.RemoveFirst();
                totalPoolWaitDownloadCount--; //管理所有 Pool 的下载数
                totalWaitDownloadCount--; //过渡版统计使用

                // One failed dependency fails the bundle. The dependencies that succeeded are
                // released so their cache references are not held.
                if (isDepABsFinish == LoadState.LoadFail)
                {
                    //依赖下载失败，该包也视为失败
                    item.TryUnloadAllDepABs();
                    item.loadState = LoadState.LoadFail;
                    continue;
                }
                else if (item.loadState == LoadState.LoadBeCancel)
                {
                    //本包已被取消
                    item.TryUnloadAllDepABs();
                    continue;
                }

                //下载本包
                var loadedAssetBundle = WebGLBundleCache.GetAssetBundle(item.bundleName);
                // A bundle already in WebGLBundleCache succeeds at once without a new download
                // request.
                if (null != (UnityEngine.Object) loadedAssetBundle)
                {
                    OnDownloadAssetBundleSucc(item, loadedAssetBundle);
                }
                else
                {
                    // Otherwise the bundle enters Loading, and the download callback decides
                    // between success, failure and retry.
                    InternalDownload(item);
                }
            }
        }

        //更新本包依赖
        private LoadState UpdateDownloadDepABs(AssetBundleItem referAbItem)
        {
            // No dependencies counts as success, so the bundle's own download may proceed.
            if (referAbItem.depAbItems.Count <= 0)
            {
                return LoadState.LoadSucc; //无依赖，瞬间加载成功
            }

            // Counts dependencies in a final state. Example: of 3 dependencies, 2 LoadSucc and 1
            // Loading gives 2, so the result is Loading; if the third fails, the count reaches 3
            // and the result is LoadFail.
            int noLoadingFinishCount = 0;
            bool isDownloadFail = false;
            LoadState mFinalLoadState = LoadState.Loading;

            //更新所有引用
            foreach(var depAbItem in referAbItem.depAbItems)
            {
                TryDownloadDepAB(depAbItem, referAbItem);
                if (LoadState.LoadSucc == depAbItem.loadState ||
                    LoadState.LoadFail == depAbItem.loadState)
                {
                    noLoadingFinishCount++;
                }
                if (LoadState.LoadFail == depAbItem.loadState)
                {
                    isDownloadFail = true;
                }
            }

            // Success needs every dependency finished and none failed.
            if (noLoadingFinishCount >= referAbItem.depAbItems.Count)
            {
                //全部依赖下载完毕
                mFinalLoadState = isDownloadFail
                    ? LoadState.LoadFail
                    : LoadState.LoadSucc;
            }
            return mFinalLoadState;
        }
        
        /// <summary>
        /// Called on every UpdateDownload pass but starts a download only from WaitLoad. Later
        /// calls see Loading or a final state and return at once.
        /// </summary>
        private void TryDownloadDepAB(DepAbItem depAbItem, AssetBundleItem referAbItem)
        {
            // Guards against issuing a second download for the same dependency while one is in
            // flight.
            if (LoadState.WaitLoad != depAbItem.loadState)
            {
                return;
            }

            // The dependency is downloaded at the referring bundle's priority and tagged with the
            // Dependence requester.
            depAbItem.loadState = LoadState.Loading;
            //给依赖包设置一个无特殊逻辑的回调
            WebGLLoadUtility.DownloadAssetBundle(depAbItem.bundleName,
                (ab, loadResult) =>
                {
                    // After Destroy, a bundle that arrives is released, because nothing will track
                    // it.
                    if (!isInitialized)
                    {
                        //池已销毁，释放下载回来的包
                        if (null != ab)
                        {
                            WebGLBundleCache.ReleaseAssetBundle(depAbItem.bundleName);
                        }
                        return;
                    }

                    // A null bundle fails the dependency, and UpdateDownloadDepABs passes the
                    // failure on to the referring bundle.
                    if (null == ab)
                    {
                        depAbItem.loadState = LoadState.LoadFail;
                        return;
                    }

                    depAbItem.loadState = LoadState.LoadSucc;
                    depAbItem.assetBundle = ab;                    
                }, referAbItem.loadPriority, WebGLLoadUtility.LoadRequester.Dependence);
        }
        
        /// <summary>
        /// 下载AB包
        /// </summary>
        private void InternalDownload(AssetBundleItem item)
        {
            // Captured before the request is issued. The download is sent at the priority current
            // at this moment.
            var curLoadPriority = item.loadPriority;
            //ab正在等待下载回来
            item.loadState = LoadState.Loading;
            WebGLLoadUtility.DownloadAssetBundle(item.bundleName,
                (assetBundle, loadResult) =>
                {
                    // A bundle cancelled while in flight is released on arrival. The item was
                    // already removed from abDic by TryCancleLoadAsset.
                    if (!isInitialized || (item.loadState == LoadState.LoadBeCancel) )
                    {
                        //池已销毁或已取消，释放下载回来的包
                        if (null != assetBundle)
                        {
                            WebGLBundleCache.ReleaseAssetBundle(item.bundleName);
                        }
                        return;
                    }
                    // Only a LoadResult of BadError enters the retry path. Any other failure
                    // leaves the bundle in LoadFail until a request with isRetryDownloadAgain.
                    if (null == (UnityEngine.Object) assetBundle)
                    {
                        item.loadState = LoadState.LoadFail;
                        if (WebGLLoadUtility.LoadResult.BadError == loadResult)
                        {
                            OnDownloadAssetBundleFail(item);
                            return;
                        }
                        return;
                    }
                    OnDownloadAssetBundleSucc(item, assetBundle); //包下载成功
                }, curLoadPriority, setting.loadRequester);
        }

        /// <summary>
        /// Below maxDownloadRetryCount, the bundle waits in downloadFailList for a delayed retry.
        /// After that it stays in LoadFail and an error is logged.
        /// </summary>
        private void OnDownloadAssetBundleFail(AssetBundleItem item)
        {
            //下载重试次数,重新发起请求
            if (item.downloadRetryCount < setting.maxDownloadRetryCount)
            {
                // Priorities at or above Item30IdleLoad retry after 0.1 time units, lower ones
                // after 1. Example: a failure at frame time 50.0 at low priority becomes due at
                // 51.0.
                item.downloadRetryCount++;
                //失败延迟重试时间
                item.downloadNextRetryTime = SRPTime.GetFrameTime() + (item.loadPriority >= WebGLLoadUtility.LoadPriority.Item30IdleLoad ? 0.1f : 1f);
                // loadState stays LoadFail while the bundle waits here. UpdateRetryReqDownload
                // sets it back to WaitLoad when the retry is due.
                downloadFailList.Add(item);
            }
            else
            {
                // Retries exhausted: the bundle stays failed. IsLoadAssetFail then reports true
                // for its assets.
                item.loadState = LoadState.LoadFail;
                Debug.LogErrorFormat("[WebGLAssetPools] UpdateDownloading 下载失败 {0} {1}",
                    item.bundleName, item.downloadRetryCount);
            }
        }

        /// <summary>
        /// From here the bundle's assets can be extracted. UpdateLoadAsset stops skipping them
        /// because assetBundle is now set.
        /// </summary>
        private void OnDownloadAssetBundleSucc(AssetBundleItem item, AssetBundle assetBundle)
        {
            item.assetBundle = assetBundle;
            item.reqSuccFrame = SRPTime.GetFrameCount();

            item.loadState = LoadState.LoadSucc;
            // Urgent bundles run the load queue of their priority at once, so synchronous requests
            // can complete without waiting for Update.
            if (item.loadPriority >= WebGLLoadUtility.LoadPriority.Role20PreLoad)
            {
                //强制加载, 直接加载此Bundle中的Asset
                UpdateLoadAsset(waitLoadLists[(int) item.loadPriority], item.loadPriority);
            }
        }

        /// <summary>
        /// 下载失败请求重试
        /// </summary>
        private void UpdateRetryReqDownload()
        {
            if (downloadFailList.Count <= 0)
            {
                return;
            }

            var time = SRPTime.GetFrameTime();
            // The list is walked backwards so RemoveAt(i) does not shift the items not yet
            // visited.
            for (int i = downloadFailList.Count - 1; i >= 0; i--)
            {
                var curItem = downloadFailList[i];
                // Only items whose delay has passed are re-queued. The rest stay for a later
                // frame.
                if (time >= curItem.downloadNextRetryTime)
                {
                    //满足条件，重新加入下载队列				
                    downloadFailList[i].loadState = LoadState.WaitLoad;
                    waitDownloadList[(int) curItem.loadPriority].AddLast(downloadFailList[i]);
                    totalPoolWaitDownloadCount++; //供过渡版统计使用
                    totalWaitDownloadCount++;
                    // UpdateUnloadABs drops LoadFail bundles from waitUnloadABList, so the retried
                    // bundle is added back if it is missing.
                    if (!waitUnloadABList.Contains(curItem))
                    {
                        waitUnloadABList.AddLast(curItem);
                    }
                    downloadFailList.RemoveAt(i);
                }
            }
        }

        /// <summary>
        /// Walks one priority's wait list from the head. Finished or cancelled items are unlinked,
        /// and items whose bundle is not yet present are passed over.
        /// </summary>
        private void UpdateLoadAsset(LinkedList<AssetItem> waitLoadList, WebGLLoadUtility.LoadPriority priority)
        {
            if (waitLoadList.Count <= 0)
            {
                return;
            }

            // The group is chosen by priority from the normal table, or from the full-screen table
            // while a full-screen view is open.
            int posLimitCount = (int) (WebGLGameEngineEvent.isInFullScreenView ? setting.inLimitCountGroupsOnFullUI[(int) priority] : setting.inLimitCountGroups[(int) priority]);
            // The group counter is zeroed at the start of each call, so the group cap counts loads
            // started within this call.
            curLoadCountInFrames[posLimitCount] = 0;
            LinkedListNode<AssetItem> curIter = waitLoadList.First;

            // curIter moves forward before the current node may be removed, which keeps the
            // iteration valid.
            while (curIter != null)
            {
                //高等级循环不停，低等级循环有上限
                if (isUseBudgetLimit && priority < WebGLLoadUtility.LoadPriority.LogicSync && 
                    (curTotalPoolsLoadCountInFrame >= maxTotalPoolsLoadCountInFrame || 
                    curTotalLoadCount >= setting.maxTotalLoadCountInFrame || 
                    curLoadCountInFrames[posLimitCount] >= setting.maxLoadCountInFrames[posLimitCount]))
                {
                    // The budget is checked before each item: a cross-pool frame cap, this pool's
                    // frame total, and the group cap. Priorities at or above LogicSync ignore all
                    // three.
                    break;
                }

                var item = curIter.Value;
                var iter = curIter;
                curIter = curIter.Next;

                var ab = item.ownABItem;
                // Cancelled items leave the list here, and their wait counts are decremented once.
                if (item.loadState == LoadState.LoadBeCancel)
                {
                    totalPoolWaitLoadCount--;
                    totalWaitLoadCount--;
                    waitLoadList.Remove(iter); //out
                    continue;
                }

                //ab未加载完成
                if (null == ab.assetBundle)
                {
                    // The bundle is still downloading or has been unload-falsed. The asset waits,
                    // and later items in the list may still load.
                    continue;
                }

                // Budget counters rise once per item, on its WaitLoad to Loading step. An
                // asynchronous load polled across several frames is charged once.
                if (LoadState.WaitLoad == item.loadState)
                {
                    curTotalLoadCount++;
                    curTotalPoolsLoadCountInFrame++; //供过渡版统计使用
                    curLoadCountInFrames[posLimitCount]++;
                    item.loadState = LoadState.Loading;                                        
                }

                // Waiting for a prefab LOD stops the whole list for this call, not only this item.
                if (item.isLoadPrefabLod && !UILods.IsPrefabLodLoadComplete(item.bundleName, item.assetName))
                {
                    break;
                }

                // The asynchronous request is issued once. Later calls poll isDone on the same
                // request.
                if (item.isAsyncLoad && null == item.assetBundleRequest)
                {
                    item.assetBundleRequest = ab.assetBundle.LoadAssetAsync(item.assetName, assetType);
                    ab.asyncLoadingAssetCount++; //加载中的异步Asset统计
                }

                // Synchronous items finish in this pass. Asynchronous items finish on the pass
                // that first sees isDone.
                if (!item.isAsyncLoad || item.assetBundleRequest.isDone)
                {
                    if (item.isAsyncLoad)
                    {
                        ab.asyncLoadingAssetCount--; //加载中的异步Asset统计
                    }
                    totalPoolWaitLoadCount--; //过渡版统计
                    totalWaitLoadCount--;

                    // Counts loaded assets whose unload policy is not the enum default.
                    // UpdateUnloadAssets decrements it when such an asset unloads.
                    totalAssetMemPolicyCount = item.unloadPolicy != default(WebGLMemory.AssetUnloadPolicy) ? totalAssetMemPolicyCount + 1 : totalAssetMemPolicyCount;

                    if (item.isAsyncLoad)
                    {
                        item.asset = item.assetBundleRequest.asset;
                        item.assetBundleRequest = null;
                    }
                    else
                    {
                        item.asset = ab.assetBundle.LoadAsset(item.assetName, assetType);   
                    }

                    // A GameObject loaded again before its deferred destruction is taken back out
                    // of delayDestorys, so it is not destroyed while cached.
                    if (setting.isGameObject && ab.delayDestorys.Count > 0)
                    {
                        ab.delayDestorys.Remove(item.asset);
                    }

                    // A null result fails the asset. It is unlinked from this list below but stays
                    // in the bundle's assets dictionary.
                    item.loadState = null != item.asset ? LoadState.LoadSucc : LoadState.LoadFail;
                    // The measured size is added below to assetSize, graphicMem and the memory
                    // tag, and subtracted again when the asset unloads.
                    item.mem = WebGLMemory.CalcAssetMemSize(item.asset);
                    item.refCount = 0;
                    // A non-zero release time makes the fresh asset eligible for aging even if no
                    // one ever gets it. It starts at life level 0 and ages from now.
                    item.lastReleaseTime = SRPTime.GetFrameTime(); //第一次设置被释放,以免被直接销毁
                    ab.lastLoadAssetEndTime = SRPTime.GetFrameTime(); //最后一次加载Asset完成

                    //加载asset失败
                    if (null == item.asset)
                    {
                        WebGLLogs.LogError(WebGLLogType.Error_One,
                            string.Format(
                                "[WebGLAssetPools] UpdateLoadAsset 加载失败 {0}, {1}, {2}, {3}",
                                item.bundleName, item.assetName, ab.assetBundle.name, assetType), "");
                        // Failed loads skip the counters and callbacks below.
                        waitLoadList.Remove(iter);
                        continue;
                    }

                    //修改资源销毁策略
                    if (setting.isGameObject)
                    {
                        WebGLBundleCache.baseRes.TryChangeDestroyPolicy(item.assetName, item.asset as GameObject);
                    }

                    //提供接口给外面缓存Asset
                    if (null != setting.assetPool)
                    {
                        setting.assetPool.OnLoadAsset(ab.bundleName, item.assetName, ab.assetBundle, item.asset);
                    }

                    //记录AB内加载成功的资源数量
                    ab.loadedAssetCount++;
                    // loadedAssetCount is expected to stay within the manifest's abAssetCount.
                    // Going over it is logged but does not stop the load.
                    if (ab.loadedAssetCount > ab.abAssetCount)
                    {
                        Debug.LogErrorFormat(
                            "[WebGLAssetPools] BigBug!!!, UpdateLoadAsset 加载的Asset数量超出记录的大小 {0}, {1}, {2}, {3}",
                            item.bundleName, item.assetName, ab.loadedAssetCount, ab.abAssetCount);
                    }

                    //检测最后Asset加载完毕
                    if (ab.loadedAssetCount >= ab.abAssetCount)
                    {
                        //无依赖时卸掉AB
                        if (ab.depAbItems.Count <= 0)
                        {
                            // Example: a bundle with abAssetCount 3 and no dependencies is
                            // unload-falsed right after its third asset loads. A fourth request
                            // for it re-queues the download through TryLoadAsset.
                            if (WebGLBundleCache.TryAssetBundleUnloadFalse(item.bundleName))
                            {
                                ab.loadState = LoadState.LoadSuccButUnloadFlase;
                                // With assetBundle null, UpdateLoadAsset skips this bundle's
                                // remaining waiting items until a new download succeeds.
                                ab.assetBundle = null; //回收ab包的引用
                            }
                        }
                    }

                    // Pool statistics are counted only for assets that loaded successfully.
                    assetCount++;
                    assetSize += item.mem;
                    totalLoadAssetSize += item.mem; //加载资源大小
                    totalLoadAssetTimes++; //加载资源次数
                    totalPoolLoadAssetSize += item.mem; //加载资源总大小,供过渡版统计使用
                    totalPoolLoadAssetTimes++; //加载资源次数,供过渡版统计使用

                    // graphicMem is a global WebGLMemory total shared with other code.
                    // UpdateUnloadAssets subtracts the same mem on unload.
                    WebGLMemory.graphicMem += item.mem;
                    WebGLMemory.IncMemoryTagSize(item.memoryTag, item.mem, item.assetName);

                    // 统计
                    (WebGLProfiles.GetProfile(WebGLProfileType.WebGLAssetProfile) as WebGLAssetProfile).OnLoadAsset(
                        item.bundleName, item.assetName, item.asset, item.mem);

                    //profile report
                    int waitDownloadFrame = 0;
                    // Download frames are counted only if the asset was requested after the bundle
                    // and before its download finished. Example: bundle requested at 100 and
                    // downloaded at 110, asset requested at 102, done at 115: 8 download frames
                    // and 5 load frames.
                    if (item.reqFrame >= ab.reqFrame && item.reqFrame < ab.reqSuccFrame)
                    {
                        waitDownloadFrame = ab.reqSuccFrame - item.reqFrame;
                    }
                    int loadAssetFrame = SRPTime.GetFrameCount() - item.reqFrame - waitDownloadFrame;
                    (WebGLProfiles.GetProfile(WebGLProfileType.WebGLLoadProfile) as WebGLLoadProfile).OnLoadComplete(
                        item.bundleName, item.assetName, waitDownloadFrame, loadAssetFrame);

                    // The item leaves the wait list but stays in waitUnloadAssetList, where its
                    // aging is tracked.
                    waitLoadList.Remove(iter); //out
                }
            }
        }

        /// <summary>
        /// Static, so it turns the frame budgets in Update and UpdateLoadAsset on or off for every
        /// pool at once. DestroyGlobalPoolData sets it back to true.
        /// </summary>
        public static bool isUseBudgetLimit = true;
        //卸载Asset
        private void UpdateUnloadAssets()
        {
            // Resumes where the previous frame stopped, so the scan cost is spread over frames.
            if (null == unloadAssetIter)
            {
                unloadAssetIter = waitUnloadAssetList.First;
            }
            var time = SRPTime.GetFrameTime();

            //每帧限量遍历，剩余的下一帧继续
            int limitCount = 20;
            // With the test limitCount >= 0, up to 21 items are visited per frame when nothing
            // unloads. Each unload spends 5 more from the budget, or 10 with an IAssetPool, so
            // fewer items are visited on busy frames.
            while (null != unloadAssetIter && limitCount >= 0)
            {
                limitCount--;
                var item = unloadAssetIter.Value;
                var cacheIter = unloadAssetIter;
                unloadAssetIter = unloadAssetIter.Next;

                //外部已经删除了
                if (item.loadState == LoadState.None ||
                    item.loadState == LoadState.LoadFail ||
                    item.loadState == LoadState.LoadBeCancel)
                {
                    // Items that failed, were cancelled or were reset leave the scan list.
                    // Removing cacheIter is valid because the cursor has already moved on.
                    waitUnloadAssetList.Remove(cacheIter);
                    continue;
                }

                //正在使用中
                if (item.refCount > 0)
                {
                    // Assets still referenced through TryGetAsset do not age.
                    continue;
                }

                //从未释放过
                if (item.lastReleaseTime <= 0)
                {
                    // Covers assets still loading and assets in use. TryGetAsset sets the time to
                    // 0 and ReleaseAsset stamps it again.
                    continue;
                }
                
                if (setting.assetPool != null)  
                {
                    bool canUnload = setting.assetPool.CanUnloadAsset(item.bundleName, item.assetName, item.asset);
                    if (!canUnload)
                    {
                        // A veto from the external pool ends this frame's pass. The cursor has
                        // already moved past this item, so the next frame continues after it.
                        return;   
                    }
                }

                //记录流逝时间
                var passMemeryTime = time - item.lastReleaseTime;
                // The lifetime for the asset's current level. Example with Normal capacity: level
                // 0 lasts 180, level 3 lasts 360.
                var lintDecLifeTime = setting.lifeTimes[(int) item.lifeLevel];
                // Under memory pressure for the asset's tag, an asset released at least 60 time
                // units ago counts as fully expired. The ratio below then becomes 0.
                if (WebGLMemory.IsMemoryTagWarming(item.memoryTag))
                {
                    //内存告警时，超过60秒直接视为寿命耗尽
                    if ((time - item.lastReleaseTime) >= 60)
                    {
                        passMemeryTime = lintDecLifeTime;
                    }
                }
                // Remaining life as a fraction. Example: lifetime 180 and 135 elapsed gives
                // (180-135)/180 = 0.25, so the asset unloads when curKillLessHpPercent is at least
                // 0.25.
                if ((float) (lintDecLifeTime - passMemeryTime) / lintDecLifeTime <=
                    WebGLMemory.curKillLessHpPercent)
                {
                    //判断资源卸载策略
                    if (WebGLMemory.IsNeedUnloadAsset(item.unloadPolicy))
                    {
                        // Mirrors the increment in UpdateLoadAsset for assets with a non-default
                        // unload policy.
                        totalAssetMemPolicyCount = item.unloadPolicy != default(WebGLMemory.AssetUnloadPolicy) ? totalAssetMemPolicyCount - 1 : totalAssetMemPolicyCount;
                        waitUnloadAssetList.Remove(cacheIter);
                        var ab = item.ownABItem;
                        if (setting.assetPool != null)
                        {
                            setting.assetPool.OnUnloadAsset(ab.bundleName, item.assetName, item.asset);
                            // Calls into the external pool cost extra budget, which limits how
                            // many unloads happen per frame.
                            limitCount -= 5;
                        }
                        //Asset内部完成相关操作
                        InternalUnloadAsset(item);
                        // Each unload costs 5 extra scan steps in addition to the one spent per
                        // item.
                        limitCount -= 5;
                        
                        // The reference is cleared after InternalUnloadAsset, which needs the
                        // object to decide how to destroy it.
                        item.asset = null;                        

                        //扣除计数
                        ab.loadedAssetCount--;

                        //资源缓冲计数器
                        assetCount--;
                        assetSize -= item.mem;
                        WebGLMemory.graphicMem -= item.mem;

                        //从AB缓冲区删除，AB的删除放在另一个集合中做
                        ab.assets.Remove(item.assetName);

                        (WebGLProfiles.GetProfile(WebGLProfileType.WebGLAssetProfile) as WebGLAssetProfile).OnUnloadAsset(
                            item.bundleName, item.assetName);

                        //清理管理对象
                        assetObjectPool.Release(item);
                    }
                }
            }
        }

        /// <summary>
        /// The method depends on the asset's type. A GameObject is destroyed at once only if its
        /// bundle is already unload-falsed; otherwise destruction waits in delayDestorys. A Sprite
        /// unloads its texture too, and any other type goes to Resources.UnloadAsset.
        /// </summary>
        private void InternalUnloadAsset(AssetItem assetItem)
        {
            var ab = assetItem.ownABItem;

            //资源已经被外部回收
            if(null == assetItem.asset )
            {
                // A null asset here means the object was already freed. Only the error is logged,
                // and no memory tag accounting is changed.
                Debug.LogErrorFormat(string.Format(
                    "[WebGLAssetPools] BigBug!!!, UpdateUnloadAsset, 资源已被其他地方释放或者加载失败？: {0} {1} {2}",
                    ab.bundleName, waitUnloadAssetList.Count, assetItem.assetName));
                return;
            }

            // The tag size is subtracted before any destruction, matching the IncMemoryTagSize in
            // UpdateLoadAsset.
            WebGLMemory.DecMemoryTagSize(assetItem.memoryTag, assetItem.mem, assetItem.assetName);
            if (assetItem.asset is GameObject)
            {
                //强制销毁
                if (ab.loadState == LoadState.LoadSuccButUnloadFlase)
                {
                    // Once the bundle has let go of its objects, the GameObject can be destroyed
                    // immediately, including as an asset.
                    UnityEngine.Object.DestroyImmediate(assetItem.asset, true);
                }
                else
                {
                    //销毁前，先进入延缓队列
                    ab.delayDestorys.Add(assetItem.asset);
                }
            }
            else if (assetItem.asset is Sprite)
            {
                // The sprite's texture is unloaded before the sprite itself.
                Resources.UnloadAsset((assetItem.asset as Sprite).texture);
                Resources.UnloadAsset(assetItem.asset);
            }
            else
            {
                Resources.UnloadAsset(assetItem.asset);
            }
        }

        //卸载AB
        private void UpdateUnloadABs()
        {
            // Same resumable cursor pattern as UpdateUnloadAssets, with a budget of up to 21
            // bundles per frame and 5 extra per release or unload-false.
            if (null == unloadABIter)
            {
                unloadABIter = waitUnloadABList.First;
            }
            var time = SRPTime.GetFrameTime();

            // 每帧最多处理20个
            int limitCount = 20;
            while (null != unloadABIter && limitCount >= 0)
            {
                limitCount--;
                var item = unloadABIter.Value;
                var curIter = unloadABIter;
                unloadABIter = unloadABIter.Next;

                // Failed, cancelled or reset bundles leave the scan list but stay in abDic.
                if (item.loadState == LoadState.None || 
                    item.loadState == LoadState.LoadFail ||
                    item.loadState == LoadState.LoadBeCancel)
                {
                    waitUnloadABList.Remove(curIter);
                    continue;
                }

                //资源都已删除，清理空的AB
                if (item.assets.Count <= 0 && item.asyncLoadingAssetCount <= 0)
                {
                    // A bundle becomes releasable once every asset has unloaded and no
                    // asynchronous request is still running on it.
                    waitUnloadABList.Remove(curIter);

                    //尝试解除依赖
                    if (item.loadState == LoadState.LoadSucc)
                    {
                        // Only a LoadSucc bundle holds cache references for itself and its
                        // dependencies. A bundle in another state owns none to release.
                        WebGLBundleCache.ReleaseAssetBundle(item.bundleName);
                        item.TryUnloadAllDepABs();
                    }

                    // The bundle leaves abDic before its item returns to the pool, so a later
                    // request builds a fresh item.
                    abDic.Remove(item.bundleName);
                    assetBundleObjectPool.Release(item);

                    limitCount -= 5;
                    continue;
                }

                //1. 低内存机型，无依赖且超时未再加载Asset，设置为UnloadFalse
                if (WebGLMemory.memoryCapacity == WebGLMemory.MemoryCapacity.Low &&
                    item.loadState == LoadState.LoadSucc &&
                    item.depAbItems.Count <= 0 &&
                    item.asyncLoadingAssetCount <= 0 &&
                    item.lastLoadAssetEndTime > 0 &&
                    ((time - item.lastLoadAssetEndTime) >= setting.autoUnloadFalseInOverTime))
                {
                    // Low-memory devices unload-false bundles that have no dependencies and have
                    // loaded no asset for autoUnloadFalseInOverTime (60 by default), even if some
                    // assets were never requested.
                    if (WebGLBundleCache.TryAssetBundleUnloadFalse(item.bundleName))
                    {
                        // Unload-falsed bundles leave the scan list. A later re-download adds them
                        // back in TryLoadAsset.
                        waitUnloadABList.Remove(curIter);
                        item.lastLoadAssetEndTime = 0;
                        item.loadState = LoadState.LoadSuccButUnloadFlase;
                        item.assetBundle = null;

                        //在UnloadFalse后强销毁预设
                        if (item.delayDestorys.Count > 0)
                        {
                            // Deferred GameObjects can now be destroyed. They move to
                            // waitDelayDestroyList, which is drained one object per frame.
                            waitDelayDestroyList.AddRange(item.delayDestorys); //强制销毁
                            item.delayDestorys.Clear();
                        }

                        limitCount -= 5;
                    }
                }

                //2. 资源已经全部加载完毕，且无依赖，那么可以UnloadFalse掉AB
                else if (item.loadState == LoadState.LoadSucc &&
                         item.depAbItems.Count <= 0 &&
                         item.asyncLoadingAssetCount <= 0 &&
                         item.lastLoadAssetEndTime > 0 &&
                         item.abAssetCount > 0 && item.loadedAssetCount >= item.abAssetCount)
                {
                    // Fully extracted bundles without dependencies are unload-falsed on any
                    // device, if UpdateLoadAsset did not already do it.
                    if (WebGLBundleCache.TryAssetBundleUnloadFalse(item.bundleName))
                    {
                        waitUnloadABList.Remove(curIter);
                        item.loadState = LoadState.LoadSuccButUnloadFlase;
                        item.assetBundle = null; //回收ab包的引用

                        //在UnloadFalse后强销毁预设
                        if (item.delayDestorys.Count > 0)
                        {
                            waitDelayDestroyList.AddRange(item.delayDestorys); //强制销毁
                            item.delayDestorys.Clear();
                        }

                        limitCount -= 5;
                    }
                }
            }
        }

        /// <summary>
        /// Destroys at most one deferred object per Update, taking the last item of the list.
        /// </summary>
        private void UpdateDelayDestroys()
        {
            if (waitDelayDestroyList.Count <= 0)
            {
                return;
            }

            //每帧删一个
            var item = waitDelayDestroyList[waitDelayDestroyList.Count - 1];
            // Removing from the end of a List avoids shifting the remaining elements.
            waitDelayDestroyList.RemoveAt(waitDelayDestroyList.Count - 1);

            // The UnityEngine.Object cast uses Unity's null check, which skips objects already
            // destroyed elsewhere.
            if (null != (UnityEngine.Object) item)
            {
                UnityEngine.Object.DestroyImmediate(item, true);
            }
        }

        /// <summary>
        /// Each call adds addExpOnUes if at least addExpLimitTime has passed since the last gain.
        /// With the defaults of 10 experience and 5 time units, five uses spread out reach 50
        /// experience and level 1.
        /// </summary>
        private void TryUpLifeLvel(AssetItem assetItem)
        {
            //使用时加经验，限制增加间隔
            if ((SRPTime.GetFrameTime() - assetItem.lastAddExpTime) >= setting.addExpLimitTime)
            {
                assetItem.lifeExp += setting.addExpOnUes;
                assetItem.lastAddExpTime = SRPTime.GetFrameTime();
                // Raises at most one level per call and stops at the last index of
                // lifeLevelUpExps, 3 with the defaults, keeping lifeTimes[lifeLevel] in range.
                if (assetItem.lifeExp >= setting.lifeLevelUpExps[(int) assetItem.lifeLevel] &&
                    assetItem.lifeLevel < (setting.lifeLevelUpExps.Length-1))
                {
                    assetItem.lifeLevel++;
                }
            }
        }

        /// <summary>
        /// Prints only when Setting.isLog is set, through the error channel, prefixed with the
        /// frame count.
        /// </summary>
        private void DebugLog(string info)
        {
            if (setting.isLog)
            {
                Debug.LogErrorFormat("【{0}】{1} ", SRPTime.GetFrameCount(), info);
            }
        }
    }}
