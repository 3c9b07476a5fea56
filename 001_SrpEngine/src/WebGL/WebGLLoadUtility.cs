/*
 * Schedules asset bundle downloads: requests wait in one linked list per LoadPriority and start
 * from the per-frame Update, limited by a global in-flight count, a per-group count and a
 * byte-in-flight cap. A request enters through DownloadAssetBundle, StealDownload or
 * DownloadLuaAssetBundle. ReqDownloadAssetBundle merges it into any queued or in-flight item for
 * the same name through loadingDic. UpdateDownloads then drains the queues from the highest
 * priority down, sending each item down the file-system cache path or the web path depending on
 * WebGLLoadCache.IsUseCache; bundles packed in an lzma package share one request per package.
 * Failed downloads are re-queued until maxRetryCount, and completion caches the bundle, calls
 * every stored callback and returns the item to its pool. Initialize must run before anything
 * else, and Clear resets all counters and queues.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using SrpEngine.Modules;

namespace SrpEngine.WebGL
{
    /// <summary>
    /// All state is static, so there is a single scheduler. Every start path increments
    /// downloadingCount, one group slot in curDownloadingCountInFrames and downloadingByteSize, and
    /// every finish path must decrement the same three by the same amounts, or the caps drift and
    /// downloads stall.
    /// </summary>
    public class WebGLLoadUtility
    {
        /// <summary>
        /// The numeric value is both the index into waitLoadPriorityQueues and the drain order:
        /// UpdateDownloads walks from index 17 (WxSync) down to 0 (StealLow), so a larger value is
        /// served first. The names after MaxPriorityCount reuse existing values and add no queues;
        /// for example Preload and High both map to queue 12.
        /// </summary>
        public enum LoadPriority
        {
            // 优先级只能从小到大,更加可靠些
            StealLow,               // 比Low还低的预下载优先级
            Steal,                  // 预下载优先级
            AttachEffect,           //附加特效模型不能放在Low优先级
            SceneLow,               // 比Low稍微优先的Low
            Low,                    // Low 优先级      
            SceneActorLow,          // 比默认Normal优先级稍低一点，但是有着更高优先级
            SceneActorNormal,       // 场景角色默认加载优先级，主角、随从。
            Normal,                 // 默认优先级
            ActorAnimationClip,     // 动画优先级按照动作而定， 比起Normal优先级充足。
            SceneActorHigh,         // 当前场景的角色加载，比起动画优先级更加优先， 但是比起UI Sprite 优先级较低。
            UISprite,               // UI里的图标资源
            UIRawImage,             // 玩家头像资源
            High,                   // High优先级
            RenderSync,
            UIRenderSync,
            Sync,                   // 阻塞下载
            LogicSync,
            WxSync,                 // 因为WxSync实际上先用WxCache同步加载， 不做逻辑处理
            /// <summary>
            /// Gives 18, the length of waitLoadPriorityQueues and of both priority-to-group tables.
            /// A new real level must be added before it, and it needs an entry in both tables in
            /// Initialize, or it falls back to the array default 0, which is LimitCountGroup.Steal.
            /// </summary>
            MaxPriorityCount,       // 优先级总数
            // Other names callers use for the same levels; Count/Max are the array length.
            Count = MaxPriorityCount,
            Max = MaxPriorityCount,
            /// <summary>
            /// Points at the last real queue, 17, not at MaxPriorityCount.
            /// </summary>
            Highest = WxSync,
            P_0 = StealLow,
            Scene3 = SceneLow,
            Scene4 = Low,
            _10 = UISprite,
            Critical_6_Change_7 = Normal,
            Default = Normal,
            Middle = Normal,
            UrgentLow = Normal,
            SceneSky = SceneLow,
            SceneObject_17 = SceneLow,
            StaticObjectAnimationClip = Low,
            Hight = High,
            HighPriority = High,
            Preload = High,
            UrgentMeduim = High,
            Asset_30 = High,
            UrgentMax = Sync,
            NativeUi = RenderSync,
            // WebGLAssetPools' names, in their order (Role20PreLoad and up load at once).
            ViewLowDownload = SceneLow,
            ViewMiddleDownload = Low,
            ViewHighDownload = SceneActorLow,
            ViewLowLoad = SceneActorNormal,
            ViewMiddleLoad = Normal,
            ViewHighLoad = ActorAnimationClip,
            ViewChangeLoad = SceneActorHigh,
            Item20Download = UISprite,
            Role20Download = UIRawImage,
            Item20PreLoad = High,
            Item30IdleLoad = High,
            Role20PreLoad = RenderSync,
            ViewHighSyncLoad = Sync,
            NormalShow = WxSync,
            // GameObjects' names.
            RequestBase = StealLow,
            CommonAsset = Low,
            UIAtlasSprite = UISprite,
            Other = SceneLow,
            RenderShader = SceneActorNormal,
            RenderTexture = SceneActorNormal,
            RenderMesh = SceneActorNormal,
            PVEMonster = SceneActorLow,
            PVPOther = SceneActorNormal,
            PVPMaster = SceneActorHigh,
            AnimatorSync = UIRenderSync,
        }
        /// <summary>
        /// Buckets that share one in-flight cap. Initialize sets the caps to Steal 1, Low 4, Middle
        /// 6, High 8 and Sync 12; Max is only the array length. A LoadItem stores its bucket in
        /// limitCountGroupIndex.
        /// </summary>
        public enum LimitCountGroup
        {
            Steal,
            Low,
            Middle,
            High,
            Sync,
            Max,
        }

        /// <summary>
        /// Bit flags OR-ed into LoadItem.loadRequesterFlag, so one item can record several
        /// requesting modules. CancleDownload clears one bit, and a queued item whose flag reaches
        /// 0 is cancelled instead of started. Unknown is 1 rather than 0, so anonymous requests
        /// still keep an item alive.
        /// </summary>
        public enum LoadRequester
        {
            Unknown                 =       1,
            SpritePool              =       1 << 1,
            SpriteAtlasPool         =       1 << 2,
            TexturePool             =       1 << 3,
            MaterialPool            =       1 << 4,
            MeshPool                =       1 << 5,
            AvatarPool              =       1 << 6,
            AnimationPool           =       1 << 7,
            SkeletonPool            =       1 << 8,
            PrefabPool              =       1 << 9,
            Scene                   =       1 << 10,
            Steal                   =       1 << 11,
            SceneMeshLoader         =       1 << 12,
            SceneMeshHighLoader     =       1 << 13,
            Dependence              =       1 << 14,
            SceneMeshPools          =       1 << 15,
            AssetCheckProfile       =       1 << 16,
            GPUSkinAttachPoint      =       1 << 17,
            GPUSkinAnimClip         =       1 << 18,
            /// <summary>
            /// These four aliases share bits with earlier members, so cancelling under Animation
            /// also clears a GPUSkinAttachPoint request on the same bundle.
            /// </summary>
            Animation = GPUSkinAttachPoint,
            GameSceneObject = SkeletonPool,
            WebGLSceneObj_Mesh = SceneMeshLoader,
            WebGLSceneObj_Skybox = SceneMeshHighLoader,
        }
        /// <summary>
        /// Callers compare against Succ, which Success and Succeed alias. Cancel is reported only
        /// when every requester bit was cleared before the item started.
        /// </summary>
        public enum LoadResult
        {
            Succ,
            NotExists,
            ErrorFile,
            BadError,
            ExceptionFile,
            Cancel,
            Success = Succ,
            Succeed = Succ,
        }

        /// <summary>
        /// One queued or in-flight download, taken from loadObjectPool. Every caller asking for the
        /// same bundle shares the item through loadingDic and adds its own callback to completes.
        /// </summary>
        public class LoadItem
        {
            public string bundleName;
            public string lzmaName;
            public string md5;
            public string extension;
            /// <summary>
            /// Expected byte count from the manifest or the caller. It is added to
            /// downloadingByteSize when a download starts and subtracted when it finishes. When
            /// nonzero, it is compared with the bytes received to detect a wrong file.
            /// </summary>
            public int size;
            /// <summary>
            /// Seconds, computed once by CalTimeoutBySize when the item is queued.
            /// </summary>
            public int timeout;
            public bool isLua;
            public int lastDownloadedBytes; // 记录最后一次网络下载文件大小，用来判断是网络不好还是文件不对
            /// <summary>
            /// Raised by OnDownloadFail on each re-queue. Retries stop once it reaches
            /// maxRetryCount, and when it equals half of that the update URL is switched. For lzma
            /// items it is passed to RequestGetLzma as tryCount.
            /// </summary>
            public int retryCount;
            public bool skipDiskCache; // 下载失败清缓存是一种方法， 但是难以在网络不好时用上， 所以，下载失败在地址后面加一个随机数来绕过缓存
            public LoadPriority loadPriority;
            /// <summary>
            /// Stays -1 until CalcLimitCountGroupIndex runs just before a start attempt. The finish
            /// paths decrement the bucket it names, so it has to match the bucket incremented at
            /// start.
            /// </summary>
            public int limitCountGroupIndex = -1;
            /// <summary>
            /// A value of 0 means every requester has cancelled. UpdateDownloadInPriority then
            /// cancels the item instead of downloading it.
            /// </summary>
            public int loadRequesterFlag = 0;
            /// <summary>
            /// Frame count at queue time. It is reported to the download profile as the number of
            /// frames the item waited before starting.
            /// </summary>
            public int frameOnAddQueue = 0;
            /// <summary>
            /// A pooled list from ListPool, handed back to that pool in Clear.
            /// </summary>
            public List<Action<AssetBundle, LoadResult>> completes;

            /// <summary>
            /// Uses the full-screen table while WebGLGameEngineEvent.isInFullScreenView is set.
            /// That table moves SceneActorLow through SceneActorHigh from Middle/High into Low and
            /// keeps the UI priorities in High. For example, SceneActorHigh competes for 8 High
            /// slots normally but for 4 Low slots in full screen.
            /// </summary>
            public void CalcLimitCountGroupIndex()
            {
                limitCountGroupIndex = (int)(WebGLGameEngineEvent.isInFullScreenView ? inLimitCountGroupsOnFullUI[(int)loadPriority] : inLimitCountGroups[(int)loadPriority]);
            }

            /// <summary>
            /// Runs from the pool's lambda, so a reused item starts from these defaults. size and
            /// extension are not reset because every fill path overwrites them. completes goes back
            /// to ListPool here, so every callback must already have run.
            /// </summary>
            public void Clear()
            {
                bundleName = string.Empty;
                lzmaName = string.Empty;
                md5 = string.Empty;
                timeout = 0;
                isLua = false;
                lastDownloadedBytes = 0;
                retryCount = 0;
                skipDiskCache = false;
                loadPriority = LoadPriority.Normal;
                limitCountGroupIndex = -1;
                loadRequesterFlag = 0;
                frameOnAddQueue = 0;

                ListPool<Action<AssetBundle, LoadResult> >.Release(completes);
            }
        }

        /// <summary>
        /// The lambda passed to the pool resets each item through LoadItem.Clear.
        /// </summary>
        private static ObjectPool<LoadItem> loadObjectPool = new ObjectPool<LoadItem>((LoadItem l) => { l.Clear(); });


        /// <summary>
        /// Set by Initialize and cleared by Clear. Coroutines and lzma callbacks check it after
        /// awaiting, so results that arrive after Clear are dropped without touching the counters
        /// Clear has zeroed.
        /// </summary>
        private static bool isInitialized;

        // 下载管理
        private static LinkedList<LoadItem>[] waitLoadPriorityQueues;
        /// <summary>
        /// Holds every name ever queued through ReqDownloadAssetBundle. A name is added when first
        /// queued, not on success. IsDownloaded, StealDownload and StealDownloadLow read this set.
        /// </summary>
        private static HashSet<string> downloadedAbNameSet = new HashSet<string>();

        /// <summary>
        /// Statistics only, reset by Clear. totalDownloadedAssetBundleSize grows on every
        /// completion, on Lua requests and on lzma fetches, while downloadedAssetBundleSize counts
        /// each bundle name once.
        /// </summary>
        public static int totalDownloadedAssetBundleSize=0;
        public static int downloadedAssetBundleSize=0;
        public static int totaDownloadCount = 0;
        public static int downloadedAsstetBundleCount = 0;
        /// <summary>
        /// Maps a bundle name to its queued or in-flight item. Entries are removed only in
        /// OnDownloadComplete and OnDownloadCancel, so a bundle stays deduplicated across all its
        /// retries.
        /// </summary>
        private static Dictionary<string, LoadItem> loadingDic = new Dictionary<string, LoadItem>();
        /// <summary>
        /// Maps a package name to every item waiting on that package's single request. The first
        /// item creates the entry and issues the request; later items append to the list and give
        /// back the slot they just took.
        /// </summary>
        private static Dictionary<string, List<LoadItem>> loadingLzmaDic = new Dictionary<string, List<LoadItem>>();
        /// <summary>
        /// Started requests that have not finished yet, checked against GetLimitMaxDownloadCount.
        /// </summary>
        public static int downloadingCount = 0;
        /// <summary>
        /// Base count cap before downloadSpeedRatio and the role-level limit are applied.
        /// </summary>
        private static int maxDownloadingCount = 20;
        private static int downloadingByteSize = 0;
        /// <summary>
        /// Defaults to 10 MiB. The cap is checked before the size is added, so one started bundle
        /// can push the in-flight total past it.
        /// </summary>
        private static int maxDownloadingByteSize = 10 * 1024 * 1024;
        private static float downloadSpeedRatio = 1.0f;
        /// <summary>
        /// Once more than this many downloads are in flight, UIRenderSync items in full-screen view
        /// try the synchronous host-cache read first.
        /// </summary>
        private static int busyQueueDownloadingCount = 10;
        /// <summary>
        /// Counts synchronous cache loads in the current pass. UpdateDownloads resets it to 0, and
        /// DownloadAssetBundleInWeb caps it at maxSyncLoadingCountOnce.
        /// </summary>
        private static int syncLoadCountOnce = 0;
        private static int maxSyncLoadingCountOnce = 10;
        private static int maxRetryCount = 15;
        /// <summary>
        /// The floor, in seconds, for per-bundle timeouts.
        /// </summary>
        private static int timeout = 15;
        private static bool isUseSyncLoadFromWxCache = true;
        public static bool isUseUIHighPriority = false;
        public static bool isOffDownloadLoginAttachLzma = false;
        /// <summary>
        /// Host hook for synchronous cache reads. DownloadAssetBundleInWeb and RequestGetLzma call
        /// it without a null check whenever isUseSyncLoadFromWxCache is true, so it must be set
        /// through SetWebGlLoadInterface before those paths run.
        /// </summary>
        public static IWebGLLoad iWebglLoad;

        /// <summary>
        /// Once DebugNetOff sets it, every file-system and web download result is treated as a
        /// failure. Clear does not reset it.
        /// </summary>
        private static bool isDebugNetOff = false;

        // 设置当前帧率最高的可同时下载的数量
        private static LimitCountGroup[] inLimitCountGroups;
        private static LimitCountGroup[] inLimitCountGroupsOnFullUI;
        /// <summary>
        /// Per-group caps indexed by LimitCountGroup. Initialize overwrites them, so any change
        /// made through this public field must come after Initialize.
        /// </summary>
        public static int[] maxDownloadingCountInFrames;
        /// <summary>
        /// In-flight count per group. A slot is taken when a download starts and freed when it
        /// finishes; the counts are not reset each frame.
        /// </summary>
        private static int[] curDownloadingCountInFrames;
        /// <summary>
        /// When false, web downloads get no timeout; a UnityWebRequest timeout of 0 means it waits
        /// indefinitely.
        /// </summary>
        private static bool isOpenSetTimeout = true;

        private static ThreadPriority backgroundLoadingPriority = ThreadPriority.High;
        
        /// <summary>
        /// Allocates the 18 priority queues and both priority-to-group tables, then sets the group
        /// caps. Update, Clear and every request index these arrays, so this must run first.
        /// </summary>
        public static void Initialize(string ipAddress)
        {
            isInitialized = true;
            WebGLLoadUtility.ipAddress = ipAddress;

            WebGLLoadUtility.backgroundLoadingPriority = ThreadPriority.High;
            // Applies Unity's priority for background asset loading. CalcBackgroundLoadingPriority
            // may lower it later.
            Application.backgroundLoadingPriority = WebGLLoadUtility.backgroundLoadingPriority;

            waitLoadPriorityQueues = new LinkedList<LoadItem>[(int)LoadPriority.MaxPriorityCount];
            for(int i = 0; i < waitLoadPriorityQueues.Length; i++)
            {
                waitLoadPriorityQueues[i] = new LinkedList<LoadItem>();
            }

            // StealLow is never assigned below, so it keeps the default 0, which is
            // LimitCountGroup.Steal and has a cap of 1.
            inLimitCountGroups = new LimitCountGroup[(int)LoadPriority.MaxPriorityCount];
            inLimitCountGroups[(int)LoadPriority.Steal] = LimitCountGroup.Steal;
            inLimitCountGroups[(int)LoadPriority.AttachEffect] = LimitCountGroup.Low; // LF最早可能会附加特效，这时候可能还没角色模型资源
            inLimitCountGroups[(int)LoadPriority.SceneLow] = LimitCountGroup.Low;
            inLimitCountGroups[(int)LoadPriority.Low] = LimitCountGroup.Low;
            inLimitCountGroups[(int)LoadPriority.SceneActorLow] = LimitCountGroup.Middle;
            inLimitCountGroups[(int)LoadPriority.SceneActorNormal] = LimitCountGroup.Middle;
            inLimitCountGroups[(int)LoadPriority.Normal] = LimitCountGroup.Middle; // Normal和动画在一起不卡界面，如果数量限制在一起会导致卡界面
            inLimitCountGroups[(int)LoadPriority.ActorAnimationClip] = LimitCountGroup.Middle;
            inLimitCountGroups[(int)LoadPriority.SceneActorHigh] = LimitCountGroup.High;
            inLimitCountGroups[(int)LoadPriority.UISprite] = LimitCountGroup.High; // 图标加载优先级，和材质合并在一起，可以保证图标先加载出来。
            inLimitCountGroups[(int)LoadPriority.UIRawImage] = LimitCountGroup.High; 
            inLimitCountGroups[(int)LoadPriority.High] = LimitCountGroup.High;
            inLimitCountGroups[(int)LoadPriority.RenderSync] = LimitCountGroup.Sync;
            inLimitCountGroups[(int)LoadPriority.UIRenderSync] = LimitCountGroup.Sync;
            inLimitCountGroups[(int)LoadPriority.Sync] = LimitCountGroup.Sync;
            inLimitCountGroups[(int)LoadPriority.LogicSync] = LimitCountGroup.Sync;
            inLimitCountGroups[(int)LoadPriority.WxSync] = LimitCountGroup.Sync;

            // Identical to the table above except that SceneActorLow through SceneActorHigh all
            // fall into Low. In full screen, scene and actor loads therefore share 4 slots while
            // UI sprites keep High's 8.
            inLimitCountGroupsOnFullUI = new LimitCountGroup[(int)LoadPriority.MaxPriorityCount];
            inLimitCountGroupsOnFullUI[(int)LoadPriority.Steal] = LimitCountGroup.Steal;
            inLimitCountGroupsOnFullUI[(int)LoadPriority.AttachEffect] = LimitCountGroup.Low; // LF最早可能会附加特效，这时候可能还没角色模型资源
            inLimitCountGroupsOnFullUI[(int)LoadPriority.SceneLow] = LimitCountGroup.Low;
            inLimitCountGroupsOnFullUI[(int)LoadPriority.Low] = LimitCountGroup.Low;
            inLimitCountGroupsOnFullUI[(int)LoadPriority.SceneActorLow] = LimitCountGroup.Low;
            inLimitCountGroupsOnFullUI[(int)LoadPriority.SceneActorNormal] = LimitCountGroup.Low;
            inLimitCountGroupsOnFullUI[(int)LoadPriority.Normal] = LimitCountGroup.Low;
            inLimitCountGroupsOnFullUI[(int)LoadPriority.ActorAnimationClip] = LimitCountGroup.Low;
            inLimitCountGroupsOnFullUI[(int)LoadPriority.SceneActorHigh] = LimitCountGroup.Low;
            inLimitCountGroupsOnFullUI[(int)LoadPriority.UISprite] = LimitCountGroup.High;
            inLimitCountGroupsOnFullUI[(int)LoadPriority.UIRawImage] = LimitCountGroup.High;
            inLimitCountGroupsOnFullUI[(int)LoadPriority.High] = LimitCountGroup.High;
            inLimitCountGroupsOnFullUI[(int)LoadPriority.RenderSync] = LimitCountGroup.Sync;
            inLimitCountGroupsOnFullUI[(int)LoadPriority.UIRenderSync] = LimitCountGroup.Sync;
            inLimitCountGroupsOnFullUI[(int)LoadPriority.Sync] = LimitCountGroup.Sync;
            inLimitCountGroupsOnFullUI[(int)LoadPriority.LogicSync] = LimitCountGroup.Sync;
            inLimitCountGroupsOnFullUI[(int)LoadPriority.WxSync] = LimitCountGroup.Sync;

            curDownloadingCountInFrames = new int[(int)LimitCountGroup.Max];
            maxDownloadingCountInFrames = new int[(int)LimitCountGroup.Max];
            maxDownloadingCountInFrames[(int)LimitCountGroup.Sync] = 12;
            maxDownloadingCountInFrames[(int)LimitCountGroup.High] = 8;
            maxDownloadingCountInFrames[(int)LimitCountGroup.Middle] = 6;
            maxDownloadingCountInFrames[(int)LimitCountGroup.Low] = 4;
            maxDownloadingCountInFrames[(int)LimitCountGroup.Steal] = 1;
        }

        /// <summary>
        /// Returns early when not initialized, so a second call does nothing. Otherwise it zeroes
        /// counters, empties sets, dictionaries and queues, and marks the class uninitialized so
        /// in-flight coroutines discard their results. Settings made through the Set methods
        /// persist, except the delete-cache action and the UI priority flag.
        /// </summary>
        public static void Clear()
        {
            if (!isInitialized)
            {
                return;
            }
            isInitialized = false;
            
            totaDownloadCount = 0;
            downloadedAsstetBundleCount = 0;
            downloadingCount = 0;
            downloadingByteSize = 0;
            for(int i=0; i< curDownloadingCountInFrames.Length; i++)
            {
                curDownloadingCountInFrames[i] = 0;
            }
            downloadSpeedRatio = 1.0f;
            syncLoadCountOnce = 0;

            downloadedAbNameSet.Clear();
            loadingDic.Clear();
            loadingLzmaDic.Clear();

            downloadedAssetBundleSize = 0;
            totalDownloadedAssetBundleSize = 0;
            
            // The host must set this action again after the next Initialize.
            delDiskCacheFileAction = null;
            isUseUIHighPriority = false;

            for(int i = 0;i < waitLoadPriorityQueues.Length;i++)
            {
                waitLoadPriorityQueues[i].Clear();
            }
        }

        /// <summary>
        /// Call once per frame after Initialize. Queued items start only from here, apart from
        /// FlushWxSyncReqDownload and the immediate start in DownloadLuaAssetBundle.
        /// </summary>
        public static void Update()
        {
            if (!isInitialized)
            {
                return;
            }
            UpdateDownloads();
        }

        /// <summary>
        /// Keeps High for role level 3 or below. Above that it uses Normal in full-screen view and
        /// Low otherwise. Application.backgroundLoadingPriority is written only when the value
        /// changes; for example, at level 5, leaving full screen switches Normal to Low with one
        /// write. The caller decides when to re-evaluate.
        /// </summary>
        public static void CalcBackgroundLoadingPriority()
        {
            ThreadPriority curBackgroundLoadingPriority = backgroundLoadingPriority;
            if (WebGLGameEngineEvent.roleLevel <= 3)
            {
                backgroundLoadingPriority = ThreadPriority.High;
            }
            else
            {
                backgroundLoadingPriority = WebGLGameEngineEvent.isInFullScreenView ? ThreadPriority.Normal : ThreadPriority.Low;
            }
            if (curBackgroundLoadingPriority != backgroundLoadingPriority)
            {
                Application.backgroundLoadingPriority = backgroundLoadingPriority;
            }
        }

        public static void SetMaxRetryCount(int count)
        {
            maxRetryCount = count;
        }

        public static void SetTimeout(int value)
        {
            timeout = value;
        }

        public static void SetOpenTimeout(bool value)
        {
            isOpenSetTimeout = value;
        }

        /// <summary>
        /// Takes the larger of the configured floor and size / 70000 (integer division). With the
        /// default floor of 15, a 700,000-byte bundle gives 10 and keeps 15, while 2,100,000 bytes
        /// gives 30. The result is stored once when the item is queued, so a later SetTimeout
        /// affects only new requests.
        /// </summary>
        private static int CalTimeoutBySize(int size)
        {
            return Math.Max(timeout, size / 70000);
        }

        // 设置下载速度倍数, 可以用来自动调节提高同一时间下载的最大数量。（如果一个模块需要下载较多内容，则可以提高这个值）
        public static void SetDoloadSpeedRatio(float speedRatio)
        {
            // Scales both the count cap and the byte cap. For example, 0.5 with the defaults gives
            // 10 concurrent downloads and 5 MiB in flight.
            downloadSpeedRatio = speedRatio;
        }

        public static void SetMaxDownloadCount(int count)
        {
            maxDownloadingCount = count;
        }

        /// <summary>
        /// The result is truncated after scaling and clamped to at least 1, so the count cap never
        /// blocks every download. Example: the default 20 times a ratio of 1.5 gives 30, which is
        /// cut to 10 below role level 10.
        /// </summary>
        private static int GetLimitMaxDownloadCount()
        {
            int res = maxDownloadingCount;
            res = (int)(res * downloadSpeedRatio); //根据场景与UI有所修改
            res = res > 0 ? res : 1;
            if (res > 10 && WebGLGameEngineEvent.roleLevel < 10)
            {
                res = 10; // 10级以下，如果超过10个并发下载，中低端手机下载失败率大概率会比较高
            }
            return res;
        }

        /// <summary>
        /// Example: the default 10 MiB times 0.5 gives 5,242,880 bytes. A product of 0 or less,
        /// from a zero or negative ratio or setting, falls back to 102,400 bytes.
        /// </summary>
        private static int GetLimitMaxDownloadByteSize()
        {
            int res = (int)(maxDownloadingByteSize * downloadSpeedRatio);
            if (res <= 0)
            {
                res = 100 * 1024;
            }
            return res;
        }


        public static void SetMaxDownloadKbSize(int kbSize)
        {
            // The input is in kilobytes; for example, 4096 gives a byte cap of 4,194,304.
            maxDownloadingByteSize = kbSize * 1024;
        }

        public static void SetBusyQueueDownloadingCount(int count)
        {
            busyQueueDownloadingCount = count;
        }

        // 设置允许同时加载的同步缓存加载的数量
        public static void SetMaxSynLoadCountOnce(int count)
        {
            // Together with the count cap, this also bounds a whole UpdateDownloads pass: the pass
            // stops once in-flight downloads plus sync loads reach the sum of the two.
            maxSyncLoadingCountOnce = count;
        }

        public static void SetWebGlLoadInterface(IWebGLLoad webglLoad)
        {
            iWebglLoad = webglLoad;
        }

        /// <summary>
        /// Host callback that takes a cache file name. When it is null, web retries of an item
        /// flagged skipDiskCache bypass caches by appending a query string instead.
        /// </summary>
        private static Action<string> delDiskCacheFileAction;
        /// <summary>
        /// Used only in error log lines.
        /// </summary>
        private static string ipAddress;

        public static void SetDelDiskCacheFileAction(Action<string> action)
        {
            delDiskCacheFileAction = action;
        }

        public static void SetIsUseSyncLoadFromWxCache(bool isSync)
        {
            isUseSyncLoadFromWxCache = isSync;
        }

        public static void DebugNetOff()
        {
            isDebugNetOff = true;
        }

        public static void SetIsUseUIHighPriority(bool value)
        {
            isUseUIHighPriority = value;
        }

        public static void SetIsOffDownloadLoginAttachLzma(bool isOff)
        {
            isOffDownloadLoginAttachLzma = isOff;
        }

        /// <summary>
        /// Does nothing when no action has been set.
        /// </summary>
        public static void DelDiskCacheFile(string name)
        {
            if (delDiskCacheFileAction != null)
            {
                delDiskCacheFileAction(name);
            }
        }

        /// <summary>
        /// Returns true as soon as a request for the name has been queued, even while it is still
        /// in flight or after it failed.
        /// </summary>
        public static bool IsDownloaded(string bundleName)
        {
            return downloadedAbNameSet.Contains(bundleName);
        }

        /// <summary>
        /// Fetches text and retries by recursion. tryCount is decremented before each attempt, so
        /// the default 8 allows attempts with counts 8 down to 1, and a failure at count 0 reports
        /// false. Each retry builds a new request and coroutine after disposing of the failed one.
        /// </summary>
        public static void RequestGet(string url, Action<bool, string> complete, int tryCount = 8, int timeout = 60)
        {
            string updateUrl = WebGLUpdateUrl.GetUpdateUrl();
            string useUrl = url;
            tryCount--;
            bool loadFromCache = false;
            UnityWebRequest www = UnityWebRequest.Get(useUrl);
            www.timeout = timeout;
            SRPScheduler.Instance.RunCoroutine(CoroutineRequestGet(www, (bool isSucc, string content) => {
                if (!isSucc && tryCount > 0)
                {
                    www.Dispose();
                    RequestGet(url, complete, tryCount, timeout);
                    return;
                }
                if (isSucc && !loadFromCache)
                {
                    // Successful text is written to the cache under the final URL with the
                    // update-URL prefix and its slash removed.
                    WebGLLoadCache.TryCacheTextToFile(www.url.Replace(updateUrl + "/", ""), content);
                }
                complete(isSucc, content);
                www.Dispose();
            }));
        }

        /// <summary>
        /// Reads downloadHandler.text even when the request failed, so complete may receive an
        /// error body together with false.
        /// </summary>
        private static IEnumerator CoroutineRequestGet(UnityWebRequest www, Action<bool, string> complete)
        {
            yield return www.SendWebRequest();
            bool isSucc = www.result == UnityWebRequest.Result.Success;

            complete(isSucc, www.downloadHandler.text);
        }

        public static void RequestGetNativeData(string url, Action<bool, Unity.Collections.NativeArray<byte>.ReadOnly> complete, int tryCount = 16, int timeout = 15, bool useCache = false)
        {
            string updateUrl = WebGLUpdateUrl.GetUpdateUrl();
            string useUrl = url;
            tryCount--;
            bool loadFromCache = false;
            if (WebGLLoadCache.IsUseCache() && useCache)
            {
                string cacheName = useUrl.Replace(updateUrl + "/", "");
                string streamingAssetPath = WebGLLoadCache.GetStreamingAssetPath(cacheName);
                if (!string.IsNullOrEmpty(streamingAssetPath))
                {
                    loadFromCache = true;
                    useUrl = streamingAssetPath;
                }
                else
                {
                    string cacheFilePath = WebGLLoadCache.TryGetCacheFilePath(cacheName);
                    if (!string.IsNullOrEmpty(cacheFilePath))
                    {
                        loadFromCache = true;
                        useUrl = "file://" + cacheFilePath;
                    }
                }
            }

            UnityWebRequest www = UnityWebRequest.Get(useUrl);
            www.timeout = timeout;
            SRPScheduler.Instance.RunCoroutine(CoroutineRequestGetNativeData(www, (bool isSucc, Unity.Collections.NativeArray<byte>.ReadOnly content) => {
                if (!isSucc && tryCount > 0)
                {
                    www.Dispose();
                    RequestGetNativeData(url, complete, tryCount, timeout); // 禁用缓存, 原因：IOS无网不重试。
                    return;
                }
                if (isSucc && !loadFromCache)
                {
                    // Only network results are written back to the cache. The content is a
                    // read-only view of the handler's native buffer, which the request owns, so
                    // complete must finish using it before the Dispose that follows.
                    WebGLLoadCache.TryCacheBytesToFile(www.url.Replace(updateUrl + "/", ""), content);
                }
                complete(isSucc, content);
                www.Dispose();
            }));
        }

        private static IEnumerator CoroutineRequestGetNativeData(UnityWebRequest www, Action<bool, Unity.Collections.NativeArray<byte>.ReadOnly> complete)
        {
            yield return www.SendWebRequest();
            bool isSucc = www.result == UnityWebRequest.Result.Success;

            complete(isSucc, www.downloadHandler.nativeData);
        }

        /// <summary>
        /// Before any network request, it tries a synchronous read from the host cache into a
        /// pooled buffer. The read is accepted only when the lzma header parses and its stated size
        /// equals the bytes read; otherwise the buffer is released and the normal path runs.
        /// Retries pass isTryUseSyncLoadFromWxCache at its default of true, so every attempt
        /// repeats this check.
        /// </summary>
        public static void RequestGetLzma(string url, Action<bool, WebGLSharedBuffers.SharedBuffer> complete, int tryCount = 16, int timeout = 15, bool isTryUseSyncLoadFromWxCache = true)
        {
            string updateUrl = WebGLUpdateUrl.GetUpdateUrl();
            string useUrl = url;
            tryCount--;
            bool loadFromCache = false;

            WebGLLoginLog.LogReqDownload(useUrl, 0);

            if (isUseSyncLoadFromWxCache && isTryUseSyncLoadFromWxCache)
            {
                // 有可能启动阶段的资源还没被下载，不立刻判断，另一个地方也会调用
                string[] strs = url.Split("/StreamingAssets/", StringSplitOptions.None);
                // Only URLs that split into exactly two parts on /StreamingAssets/, with a
                // non-empty tail, qualify; that tail is the host cache key.
                if (strs.Length == 2 && !string.IsNullOrEmpty(strs[1]))
                {
                    WebGLSharedBuffers.SharedBuffer buffer = WebGLSharedBuffers.Allocate(WebGLSharedBuffers.BufferSizeType.CompressBr, string.Format("RequestGet_LoadBytes_{0}", strs[1]));
                    buffer.Length = iWebglLoad.TryLoadBytesInWxCache(strs[1], buffer);
                    int lzmaSize;
                    bool haveVaildData;
                    int rollbackOffset;
                    if (buffer.Length > 0 && MemoryStreamUtility.TryReadLzmaHeader(buffer, out lzmaSize, out haveVaildData, out rollbackOffset) && buffer.Length == lzmaSize)
                    {
                        totalDownloadedAssetBundleSize += buffer.Length;
                        complete(true, buffer);
                        return;
                    }
                    WebGLSharedBuffers.Release(buffer, WebGLSharedBuffers.DestroyType.Delay);
                }
            }
            if (WebGLLoadCache.IsUseCache())
            {
                string cacheName = useUrl.Replace(updateUrl + "/", "");
                string streamingAssetPath = WebGLLoadCache.GetStreamingAssetPath(cacheName);
                if (!string.IsNullOrEmpty(streamingAssetPath))
                {
                    loadFromCache = true;
                    useUrl = streamingAssetPath;
                }
                else
                {
                    string cacheFilePath = WebGLLoadCache.TryGetCacheFilePath(cacheName);
                    if (!string.IsNullOrEmpty(cacheFilePath))
                    {
                        loadFromCache = true;
                        useUrl = "file://" + cacheFilePath;
                    }
                }
            }

            (WebGLProfiles.GetProfile(WebGLProfileType.WebGLDownloadProfile) as WebGLDownloadProfile).OnDownloadStart(useUrl, 0, LoadPriority.Normal);
            UnityWebRequest www = UnityWebRequest.Get(useUrl);
            www.timeout = timeout;
            SRPScheduler.Instance.RunCoroutine(CoroutineRequestGetLzmaBytes(www, (bool isSucc, byte[] content) => {
                // A zero-size buffer is allocated for every outcome and takes the downloaded array
                // on success. On a retry it is released immediately; otherwise ownership passes to
                // complete.
                WebGLSharedBuffers.SharedBuffer buffer = WebGLSharedBuffers.Allocate(WebGLSharedBuffers.BufferSizeType.Zero, string.Format($"RequestGet_WWW_{System.IO.Path.GetFileName(useUrl)}"));
                if (isSucc && content != null)
                {
                    buffer.bytes = content;
                    buffer.Length = content.Length;
                    // Bytes that fail the lzma check count as a failed download. The host is also
                    // asked to delete its cached copy, keyed by the part after /StreamingAssets/,
                    // so that a retry does not read the same bad file again.
                    if (!MemoryStreamUtility.CheckVaildLzmaBytes(buffer))
                    {
                        if (delDiskCacheFileAction != null)
                        {
                            string[] strs = www.url.Split("/StreamingAssets/", StringSplitOptions.None);
                            Debug.LogErrorFormat("[WebGLLoadUtility] InternalDownloadAssetBundleInWeb 下载异常，调用宿主的删除缓存文件 {0}", www.url);
                            if (strs.Length == 2 && !string.IsNullOrEmpty(strs[1]))
                            {
                                delDiskCacheFileAction(strs[1]);
                            }
                        }
                        isSucc = false;
                    }
                }


                // tryCount counts down as in RequestGet, 16 attempts by default. A call made with
                // 0 decrements it to -1 and makes a single attempt.
                if (!isSucc && tryCount > 0)
                {
                    WebGLSharedBuffers.Release(buffer, WebGLSharedBuffers.DestroyType.Immediate);
                    www.Dispose();
                    RequestGetLzma(url, complete, tryCount, timeout);
                    return;
                }
                WebGLLoginLog.LogDownloadComplete(url, buffer.Length);
                (WebGLProfiles.GetProfile(WebGLProfileType.WebGLDownloadProfile) as WebGLDownloadProfile).OnDownloadComplete(useUrl, buffer.Length);
                // content is never null here because CoroutineRequestGetLzmaBytes substitutes an
                // empty array, so a failed request adds 0.
                totalDownloadedAssetBundleSize += content.Length;
                if (isSucc && !loadFromCache)
                {
                    WebGLLoadCache.TryCacheBytesToFile(www.url.Replace(updateUrl + "/", ""), buffer.bytes);
                }
                complete(isSucc, buffer);
                www.Dispose();
            }));
        }

        private static IEnumerator CoroutineRequestGetLzmaBytes(UnityWebRequest www, Action<bool, byte[]> complete)
        {
            yield return www.SendWebRequest();
            bool isSucc = www.result == UnityWebRequest.Result.Success;
            byte[] datas = www.downloadHandler.data;

            complete(isSucc, datas != null ? datas : new byte[0]);
        }

        /// <summary>
        /// Returns true when the item may leave its wait queue: either the cache produced the
        /// bundle and it completed at once, or all three caps had room and a download started.
        /// False leaves it queued for the next pass. For example, with the defaults a Low-group
        /// item is refused while 4 Low downloads are in flight, even if only 4 of the 20 global
        /// slots are used.
        /// </summary>
        private static bool DownloadAssetBundleInFileSystem(LoadItem loadItem)
        {
            AssetBundle assetBundle = WebGLLoadCache.TryReadCache(loadItem.bundleName, loadItem.md5, loadItem.extension, loadItem.isLua, loadItem.size);
            if (null != assetBundle)
            {
                OnDownloadComplete(loadItem, assetBundle, LoadResult.Succ);

                return true;
            }

            loadItem.CalcLimitCountGroupIndex();
            if (downloadingCount < GetLimitMaxDownloadCount() 
                && curDownloadingCountInFrames[loadItem.limitCountGroupIndex] < maxDownloadingCountInFrames[loadItem.limitCountGroupIndex]
                && downloadingByteSize < GetLimitMaxDownloadByteSize())
            {
                curDownloadingCountInFrames[loadItem.limitCountGroupIndex]++;
                downloadingCount++;
                totaDownloadCount++;
                downloadingByteSize += loadItem.size;
                if (!string.IsNullOrEmpty(loadItem.lzmaName))
                {
                    InternalDownloadLzmaBundleInFileSystem(loadItem);
                }
                else
                {
                    InternalDownloadAssetBundleInFileSystem(loadItem);
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// If the bundle is already in WebGLBundleCache, or another item is already fetching the
        /// same package, the slot just taken is returned immediately. In the second case the item
        /// joins the package's list and completes with the first item. Otherwise this item owns the
        /// package request.
        /// </summary>
        private static void InternalDownloadLzmaBundleInFileSystem(LoadItem loadItem)
        {
            if (WebGLBundleCache.PeekAssetBundle(loadItem.bundleName))
            {
                downloadingCount--;
                curDownloadingCountInFrames[loadItem.limitCountGroupIndex]--;
                downloadingByteSize -= loadItem.size;
                OnDownloadComplete(loadItem, WebGLBundleCache.PeekAssetBundle(loadItem.bundleName), LoadResult.Succ);
                return;
            }

            string lzmaName = loadItem.lzmaName;
            string filePath = $"{lzmaName}_{loadItem.md5}{loadItem.extension}";
            string url = $"{WebGLUpdateUrl.GetUpdateUrl()}/{filePath}";
            if (loadingLzmaDic.TryGetValue(lzmaName, out var checkList))
            {
                downloadingCount--;
                curDownloadingCountInFrames[loadItem.limitCountGroupIndex]--;
                downloadingByteSize -= loadItem.size;
                checkList.Add(loadItem);
                return;
            }

            checkList = new List<LoadItem>();
            checkList.Add(loadItem);
            loadingLzmaDic.Add(lzmaName, checkList);


            // Allows one switch of update URL. The first failure swaps the base URL and restarts
            // RequestGetLzma; a second failure is final. The slot stays held until the final
            // outcome. A new item's retryCount is 0, so each RequestGetLzma call makes one
            // attempt, and a package gets two attempts in total.
            int lastTimeIsFail = 0;
            Action<bool, WebGLSharedBuffers.SharedBuffer> onLzmaLoaded = null;
            onLzmaLoaded = (bool isSucc, WebGLSharedBuffers.SharedBuffer buffer) => {
                // After Clear the result is dropped without touching counters or callbacks, since
                // Clear has already zeroed the counters.
                if (!isInitialized)
                {
                    return;
                }
                if (!isSucc && lastTimeIsFail == 0)
                {
                    lastTimeIsFail = 1;
                    WebGLUpdateUrl.SwitchUpdateUrl(url);
                    url = $"{WebGLUpdateUrl.GetUpdateUrl()}/{filePath}";
                    RequestGetLzma(url, onLzmaLoaded, loadItem.retryCount, loadItem.timeout);
                    return;
                }
                downloadingCount--;
                curDownloadingCountInFrames[loadItem.limitCountGroupIndex]--;
                downloadingByteSize -= loadItem.size;
                if (isSucc)
                {
                    // ReadLzmaAndLoadAB handles the package. Afterwards each waiting item looks up
                    // its own bundle in WebGLBundleCache, and an item whose bundle is missing
                    // there gets ExceptionFile.
                    WebGLLzmaBundles.ReadLzmaAndLoadAB(lzmaName, loadItem.md5, buffer, filePath);
                }
                else
                {
                    Debug.LogErrorFormat("[WebGLLoadUtility] InternalDownloadLzmaBundleInFileSystem 下载失败, 可能网络不好， {0} {1} {2} timeout:{3}", url, loadItem.size, buffer.Length, loadItem.timeout);
                }

                // The entry is removed before any callback runs, so a callback that requests a
                // bundle from this package starts a new item instead of joining the finished list.
                var useList = loadingLzmaDic[lzmaName];
                loadingLzmaDic.Remove(lzmaName);
                foreach (var item in useList)
                {
                    AssetBundle bundle = null;
                    LoadResult loadResult = LoadResult.BadError;
                    if (isSucc)
                    {
                        bundle = WebGLBundleCache.PeekAssetBundle(item.bundleName);
                        loadResult = bundle != null ? LoadResult.Succ : LoadResult.ExceptionFile;
                    }

                    OnDownloadComplete(item, bundle, loadResult);
                }
                
            };
            RequestGetLzma(url, onLzmaLoaded, loadItem.retryCount, loadItem.timeout);
        }

        /// <summary>
        /// Lua bundles live under LuaAssetBundle/ with no extension. Others use name_md5 plus
        /// extension; for example, name ui_main, md5 ab12 and extension .bundle give {update
        /// url}/ui_main_ab12.bundle.
        /// </summary>
        private static void InternalDownloadAssetBundleInFileSystem(LoadItem loadItem)
        {
            string url;
            if (loadItem.isLua)
            {
                url = string.Format("{0}/LuaAssetBundle/{1}_{2}", WebGLUpdateUrl.GetUpdateUrl(), loadItem.bundleName, loadItem.md5);
            }
            else
            {
                url = string.Format("{0}/{1}_{2}{3}", WebGLUpdateUrl.GetUpdateUrl(), loadItem.bundleName, loadItem.md5, loadItem.extension);
            }

            (WebGLProfiles.GetProfile(WebGLProfileType.WebGLDownloadProfile) as WebGLDownloadProfile).OnDownloadStart(loadItem.bundleName, SRPTime.GetFrameCount() - loadItem.frameOnAddQueue, loadItem.loadPriority);
            UnityWebRequest www = UnityWebRequest.Get(url);
            www.timeout = loadItem.timeout;

            // The coroutine has already freed the slot, so a null bundle with retries left goes
            // back to its queue through OnDownloadFail and competes for a slot again. Once retries
            // are used up, the null bundle completes with the reported result.
            SRPScheduler.Instance.RunCoroutine(CoroutineDownloadInFileSystem(www, loadItem, (AssetBundle bundle, LoadResult loadResult) => {
                if (bundle == null && loadItem.retryCount < maxRetryCount)
                {
                    www.Dispose();
                    OnDownloadFail(loadItem, url);
                    return;
                }
                www.Dispose();
                OnDownloadComplete(loadItem, bundle, loadResult);
            }));
        }

        /// <summary>
        /// Frees the slot as soon as the request finishes, before any validation. A response fails
        /// when the debug switch is on, no bytes arrived, a nonzero expected size differs from the
        /// received count, or Unity reports failure. On success the request goes to
        /// WebGLLoadCache.TryWriteCache together with the callback and a flag that is true for High
        /// priority and above.
        /// </summary>
        private static IEnumerator CoroutineDownloadInFileSystem(UnityWebRequest request, LoadItem loadItem, Action<AssetBundle, LoadResult> callback)
        {
            yield return request.SendWebRequest();

            if (!WebGLLoadUtility.isInitialized)
            {
                request.Dispose();
                yield break;
            }

            downloadingCount--;
            curDownloadingCountInFrames[loadItem.limitCountGroupIndex]--;
            downloadingByteSize -= loadItem.size;

            bool isWrongBytes = loadItem.size > 0 && (int)request.downloadedBytes != loadItem.size;
            if (isDebugNetOff || request.downloadedBytes == 0 || isWrongBytes || request.result != UnityWebRequest.Result.Success)
            {
                LoadResult loadResult = LoadResult.Succ;
                // ErrorFile requires lastDownloadedBytes to equal the expected size from an
                // earlier attempt while this attempt's size differs; every other failure is
                // BadError. The caller retries either way while retries remain.
                if ((loadItem.lastDownloadedBytes > 0 && loadItem.lastDownloadedBytes == loadItem.size) && isWrongBytes)
                {
                    Debug.LogErrorFormat("[WebGLLoadUtility] CoroutineDownloadInFileSystem 下载失败, 可能出Bug，文件大小对不上， {0} {1} {2}, 尝试次数：{3}, 错误code:{4}, clientIP:{5}", request.url, loadItem.size, request.downloadedBytes, loadItem.retryCount, request.result, ipAddress);
                    loadResult = LoadResult.ErrorFile;
                }
                else
                {
                    // 比如400状态，无网
                    Debug.LogErrorFormat("[WebGLLoadUtility] CoroutineDownloadInFileSystem 下载失败, 可能网络不好， {0} {1} {2}, 尝试次数：{3}, 错误code:{4}, clientIP:{5}", request.url, loadItem.size, request.downloadedBytes, loadItem.retryCount, request.result, ipAddress);
                    loadResult = LoadResult.BadError;
                }

                callback(null, loadResult);

            }
            else
            {
                WebGLLoadCache.TryWriteCache(loadItem.bundleName, loadItem.md5, loadItem.extension, loadItem.isLua, loadItem.size, request, callback, loadItem.loadPriority >= WebGLLoadUtility.LoadPriority.High, loadItem);
            }
        }

        /// <summary>
        /// When a synchronous host-cache read applies, up to maxSyncLoadingCountOnce items per pass
        /// load directly and complete at once. Past that cap, an item already in the host cache
        /// returns false and waits for the next pass. Items not in that cache, and reads that
        /// returned null, fall through to the normal capped download.
        /// </summary>
        private static bool DownloadAssetBundleInWeb(LoadItem loadItem)
        {

            if (CalcIsUseWxSyncLoad(loadItem))
            {
                if (syncLoadCountOnce < maxSyncLoadingCountOnce)
                {
                    AssetBundle assetBundle = iWebglLoad.TryLoadABInWxCache(loadItem.bundleName, loadItem.md5, loadItem.extension, loadItem.isLua, loadItem.size);
                    if (null != assetBundle)
                    {
                        syncLoadCountOnce++;
                        OnDownloadComplete(loadItem, assetBundle, LoadResult.Succ);

                        return true;
                    }
                }
                else
                {
                    // 如果是缓存在弱代码优先级中过多个帧,被设置为用同步读取缓存,但是限制调用加载,直接退出,后面强制帧调用
                    if (iWebglLoad.IsExistABInWxCache(loadItem.bundleName, loadItem.md5))
                    {
                        return false;
                    }
                }
            }

            // This path takes the same three caps as the file-system path; see
            // DownloadAssetBundleInFileSystem.
            loadItem.CalcLimitCountGroupIndex();
            if (downloadingCount < GetLimitMaxDownloadCount() 
                && curDownloadingCountInFrames[loadItem.limitCountGroupIndex] < maxDownloadingCountInFrames[loadItem.limitCountGroupIndex]
                && downloadingByteSize < GetLimitMaxDownloadByteSize())
            {
                downloadingCount++;
                curDownloadingCountInFrames[loadItem.limitCountGroupIndex]++;
                totaDownloadCount++;
                downloadingByteSize += loadItem.size;
                if (!string.IsNullOrEmpty(loadItem.lzmaName))
                {
                    InternalDownloadLzmaBundleInWeb(loadItem);
                }
                else
                {
                    InternalDownloadAssetBundleInWeb(loadItem);
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// Uses the same package sharing, single URL switch and slot handling as
        /// InternalDownloadLzmaBundleInFileSystem; only the string formatting and the failure log
        /// differ.
        /// </summary>
        private static void InternalDownloadLzmaBundleInWeb(LoadItem loadItem)
        {
            if (WebGLBundleCache.PeekAssetBundle(loadItem.bundleName))
            {
                downloadingCount--;
                curDownloadingCountInFrames[loadItem.limitCountGroupIndex]--;
                downloadingByteSize -= loadItem.size;
                OnDownloadComplete(loadItem, WebGLBundleCache.PeekAssetBundle(loadItem.bundleName), LoadResult.Succ);
                return;
            }
            
            string lzmaName = loadItem.lzmaName;
            string filePath = string.Format("{0}_{1}{2}", lzmaName, loadItem.md5, loadItem.extension);
            string url = string.Format("{0}/{1}", WebGLUpdateUrl.GetUpdateUrl(), filePath);
            
            // A second item for a package already in flight gives its slot back and waits in the
            // shared list.
            if (loadingLzmaDic.TryGetValue(lzmaName, out var checkList))
            {
                downloadingCount--;
                curDownloadingCountInFrames[loadItem.limitCountGroupIndex]--;
                downloadingByteSize -= loadItem.size;
                checkList.Add(loadItem);
                return;
            }

            checkList = new List<LoadItem>();
            checkList.Add(loadItem);
            loadingLzmaDic.Add(lzmaName, checkList);

            int lastTimeIsFail = 0;
            Action<bool, WebGLSharedBuffers.SharedBuffer> onLzmaLoaded = null;
            onLzmaLoaded = (bool isSucc, WebGLSharedBuffers.SharedBuffer buffer) => {
                if (!isInitialized)
                {
                    return;
                }
                if (!isSucc && lastTimeIsFail == 0)
                {
                    lastTimeIsFail = 1;
                    WebGLUpdateUrl.SwitchUpdateUrl(url);
                    url = string.Format("{0}/{1}", WebGLUpdateUrl.GetUpdateUrl(), filePath);
                    RequestGetLzma(url, onLzmaLoaded, loadItem.retryCount, loadItem.timeout);
                    return;
                }

                downloadingCount--;
                curDownloadingCountInFrames[loadItem.limitCountGroupIndex]--;
                downloadingByteSize -= loadItem.size;

                if (isSucc)
                {
                    WebGLLzmaBundles.ReadLzmaAndLoadAB(lzmaName, loadItem.md5, buffer, filePath);
                }
                else
                {
                    Debug.LogErrorFormat("[WebGLLoadUtility] InternalDownloadLzmaBundleInWeb 下载失败, 可能网络不好， {0} {1} {2}", url, loadItem.size, buffer.Length);
                }

                var useList = loadingLzmaDic[lzmaName];
                loadingLzmaDic.Remove(lzmaName);
                foreach (var item in useList)
                {
                    AssetBundle bundle = null;
                    LoadResult loadResult = LoadResult.BadError;
                    if (isSucc)
                    {
                        bundle = WebGLBundleCache.PeekAssetBundle(item.bundleName);
                        loadResult = bundle != null ? LoadResult.Succ : LoadResult.ExceptionFile;
                    }

                    OnDownloadComplete(item, bundle, loadResult);
                }

            };
            RequestGetLzma(url, onLzmaLoaded, loadItem.retryCount, loadItem.timeout);
        }

        /// <summary>
        /// Builds the same URL forms as the file-system path but lets Unity build the bundle from
        /// the response.
        /// </summary>
        private static void InternalDownloadAssetBundleInWeb(LoadItem loadItem)
        {
            string url;
            if (loadItem.isLua)
            {
                url = string.Format("{0}/LuaAssetBundle/{1}_{2}", WebGLUpdateUrl.GetUpdateUrl(), loadItem.bundleName, loadItem.md5);
            }
            else
            {
                url = string.Format("{0}/{1}_{2}{3}", WebGLUpdateUrl.GetUpdateUrl(), loadItem.bundleName, loadItem.md5, loadItem.extension);
            }

            // The query-string bypass is used only when no host delete action exists. When one
            // does, CoroutineDownloadInWebComplete has already asked the host to delete the cached
            // file.
            if (loadItem.skipDiskCache && delDiskCacheFileAction == null)
            {
                url = string.Format("{0}?v={1}", url, SRPTime.GetFrameTime()); // 如果宿主删除缓存失败，导致下载走弱网强缓存
                Debug.LogErrorFormat("[WebGLLoadUtility] InternalDownloadAssetBundleInWeb 下载异常，跳过缓存开启强制重新下载 {0}", url);
            }

            WebGLLoginLog.LogReqDownload(loadItem.bundleName, loadItem.size);
            (WebGLProfiles.GetProfile(WebGLProfileType.WebGLDownloadProfile) as WebGLDownloadProfile).OnDownloadStart(loadItem.bundleName, SRPTime.GetFrameCount() - loadItem.frameOnAddQueue, loadItem.loadPriority);
            UnityWebRequest www = UnityWebRequest.Get(url);
            if(isOpenSetTimeout)
            {
                www.timeout = loadItem.timeout;
            }
            // A CRC of 0 tells DownloadHandlerAssetBundle to skip checksum verification of the
            // received bundle.
            www.downloadHandler = new DownloadHandlerAssetBundle(url, 0);
            
            // StealLow items go through CoroutineRequestGetWXWrite. That coroutine reports only
            // Succ or ErrorFile with a null bundle and is never retried, so these requests only
            // fetch the file.
            if (loadItem.loadPriority == LoadPriority.StealLow)
            {
                SRPScheduler.Instance.RunCoroutine(CoroutineRequestGetWXWrite(www, loadItem));
            }
            else
            {
                SRPScheduler.Instance.RunCoroutine(CoroutineDownloadInWeb(www, loadItem));
            }
        }

        /// <summary>
        /// After Clear, any bundle Unity built is unloaded together with its objects, and the
        /// result is dropped.
        /// </summary>
        private static IEnumerator CoroutineDownloadInWeb(UnityWebRequest request, LoadItem loadItem)
        {
            yield return request.SendWebRequest();
            if (!WebGLLoadUtility.isInitialized)
            {
                AssetBundle abRelease = (request.downloadHandler as DownloadHandlerAssetBundle).assetBundle;
                if (null != abRelease)
                {
                    abRelease.Unload(true);
                }
                request.Dispose();
                yield break;
            }
            WebGLLoginLog.LogDownloadComplete(loadItem.bundleName, loadItem.size);

            downloadingCount--;
            curDownloadingCountInFrames[loadItem.limitCountGroupIndex]--;
            downloadingByteSize -= loadItem.size;

            AssetBundle assetBundle = (request.downloadHandler as DownloadHandlerAssetBundle).assetBundle;
            LoadResult loadResult = LoadResult.Succ;
            int downloadedSize = (int)request.downloadedBytes;
            bool isWrongBytes = loadItem.size > 0 && downloadedSize != loadItem.size;
            // Sorts failures into three outcomes. ErrorFile: a bundle was built, the size is
            // wrong, and the byte count equals the previous attempt's. ExceptionFile: the size
            // matched but Unity reported failure. BadError: everything else. Example: expecting
            // 5000, attempt one gets 4800 and records it; if attempt two builds a bundle and again
            // gets 4800, the result is ErrorFile.
            if (isDebugNetOff || request.downloadedBytes == 0 || isWrongBytes || request.result != UnityWebRequest.Result.Success)
            {
                // 多次下载过程中文件大小发生变化, 原因：CDN被刷新过；所有区域要全部刷新
                if ((null != assetBundle && loadItem.lastDownloadedBytes > 0 && loadItem.lastDownloadedBytes == downloadedSize) && isWrongBytes)
                {
                    Debug.LogErrorFormat("[WebGLLoadUtility] CoroutineDownloadInWeb 下载失败, 可能出Bug，文件大小对不上， {0} {1} {2}, 尝试次数：{3}, 错误code:{4}, clientIP: {5}", request.url, loadItem.size, downloadedSize, loadItem.retryCount, request.result, ipAddress);
                    loadResult = LoadResult.ErrorFile;
                }
                // 大小对的上但是却下载不了，原因：CDN上的文件有风险
                else if(!isWrongBytes && request.result != UnityWebRequest.Result.Success)
                {
                    Debug.LogErrorFormat("[WebGLLoadUtility] CoroutineDownloadInWeb 文件大小对得上，但是Unity却告知downloadAssetBundle失败，下次启动绕过缓存重新下载 {0} {1} {2}, 尝试次数：{3}, 错误code:{4}, clientIP: {5}", request.url, loadItem.size, downloadedSize, loadItem.retryCount, request.result, ipAddress);
                    loadResult = LoadResult.ExceptionFile;
                }
                else
                {
                    // 比如400状态，无网
                    Debug.LogErrorFormat("[WebGLLoadUtility] CoroutineDownloadInWeb 下载失败, 可能网络不好， {0} {1} {2}, 尝试次数：{3}, 错误code:{4}  超时时间:{5}", request.url, loadItem.size, downloadedSize, loadItem.retryCount, request.result, loadItem.timeout);
                    loadResult = LoadResult.BadError;
                }

                // The byte count is recorded on every failure, so the next attempt can tell a
                // repeatable size mismatch from a transient one. Any partially built bundle is
                // unloaded, so only a bundle that passed every check reaches OnDownloadComplete.
                loadItem.lastDownloadedBytes = downloadedSize;
                if (null != assetBundle)
                {
                    assetBundle.Unload(true);
                    assetBundle = null;
                }
            }

            CoroutineDownloadInWebComplete(request, loadItem, assetBundle, loadResult);
        }

        /// <summary>
        /// Retries every null-bundle outcome except ErrorFile while retryCount is below
        /// maxRetryCount; ErrorFile and exhausted retries complete with a null bundle.
        /// ExceptionFile also sets skipDiskCache and asks the host to delete name_md5extension. The
        /// URL is read before Dispose because it is needed afterwards.
        /// </summary>
        private static void CoroutineDownloadInWebComplete(UnityWebRequest www, LoadItem loadItem, AssetBundle bundle, LoadResult loadResult)
        {
            string useUrl = www.url;
            www.Dispose();
            if (bundle == null && loadResult != LoadResult.ErrorFile && loadItem.retryCount < maxRetryCount)
            {
                if (loadResult == LoadResult.ExceptionFile)
                {
                    loadItem.skipDiskCache = true; // 文件是Unity缓存出问题，下载强制绕过缓存
                    OnDownloadFail(loadItem, useUrl);
                    if (delDiskCacheFileAction != null)
                    {
                        string cacheFileName = string.Format("{0}_{1}{2}", loadItem.bundleName, loadItem.md5, loadItem.extension);
                        Debug.LogErrorFormat("[WebGLLoadUtility] InternalDownloadAssetBundleInWeb 下载异常，调用宿主的删除缓存文件 {0}", cacheFileName);
                        delDiskCacheFileAction(cacheFileName);
                    }
                }
                else
                {
                    OnDownloadFail(loadItem, useUrl);
                }

                return;
            }

            OnDownloadComplete(loadItem, bundle, loadResult);
        }

        /// <summary>
        /// Releases the slot like the other web path but never reads a bundle from the handler.
        /// </summary>
        private static System.Collections.IEnumerator CoroutineRequestGetWXWrite(UnityWebRequest www, LoadItem loadItem)
        {
            yield return www.SendWebRequest();
            bool isSucc = www.result == UnityWebRequest.Result.Success;

            LoadResult loadResult = isSucc ? LoadResult.Succ : LoadResult.ErrorFile;

            downloadingCount--;
            curDownloadingCountInFrames[loadItem.limitCountGroupIndex]--;
            downloadingByteSize -= loadItem.size;

            www.Dispose();
            OnDownloadComplete(loadItem, null, loadResult);
        }

        /// <summary>
        /// Re-appends the item at the tail of its priority queue, behind items already waiting, and
        /// keeps its loadingDic entry. With the default maxRetryCount of 15, integer division makes
        /// the URL switch when retryCount becomes 7, which happens once per item.
        /// </summary>
        private static void OnDownloadFail(LoadItem loadItem, string useUrl)
        {
            loadItem.retryCount++;
            waitLoadPriorityQueues[(int)loadItem.loadPriority].AddLast(loadItem);

            if(loadItem.retryCount == maxRetryCount / 2)
            {
                WebGLUpdateUrl.SwitchUpdateUrl(useUrl);
            }
        }

        /// <summary>
        /// Reached only from UpdateDownloadInPriority, for a queued item whose requester bits were
        /// all cleared. Every stored callback receives null and Cancel before the item goes back to
        /// the pool.
        /// </summary>
        private static void OnDownloadCancel(LoadItem loadItem)
        {
            loadingDic.Remove(loadItem.bundleName);

            foreach (var item in loadItem.completes)
            {
                item(null, LoadResult.Cancel);
            }

            loadObjectPool.Release(loadItem);
        }

        /// <summary>
        /// For lzma items the profile size comes from the manifest per bundle, because the package
        /// size is shared. Only non-lzma bundles are stored in WebGLBundleCache here; the lzma
        /// paths look their bundles up in that cache. The callbacks receive what
        /// WebGLBundleCache.GetAssetBundle returns, which is called once per stored callback, not
        /// the bundle argument.
        /// </summary>
        private static void OnDownloadComplete(LoadItem loadItem, AssetBundle bundle, LoadResult loadResult)
        {
            int size = loadItem.size;
            
            bool isLzma = !string.IsNullOrEmpty(loadItem.lzmaName);
            if (isLzma)
            {
                size = WebGLAssetBundleManifest.TryGetABSize(loadItem.bundleName);
            }
            (WebGLProfiles.GetProfile(WebGLProfileType.WebGLDownloadProfile) as WebGLDownloadProfile).OnDownloadComplete(loadItem.bundleName, size);
            // Adds the item's own size, which for lzma items can differ from the size reported to
            // the profile.
            totalDownloadedAssetBundleSize += loadItem.size;
            if (null != bundle && !isLzma)
            {
                WebGLBundleCache.CacheAssetBundle(loadItem.bundleName, bundle, size);
            }

            // Removing the name before the callbacks run lets a callback request the same bundle
            // again as a new item.
            loadingDic.Remove(loadItem.bundleName);
            AssetBundle useBundle = null;
            foreach (var item in loadItem.completes)
            {
                useBundle = WebGLBundleCache.GetAssetBundle(loadItem.bundleName);
            }
            foreach (var item in loadItem.completes)
            {
                item(useBundle, loadResult);
            }
            // Release resets the item and returns completes to ListPool, so nothing may keep a
            // reference to either after this call.
            loadObjectPool.Release(loadItem);
        }

        /// <summary>
        /// Walks the queues from WxSync down to StealLow so higher priorities claim slots first. It
        /// stops once in-flight downloads plus this pass's synchronous loads reach the count cap
        /// plus maxSyncLoadingCountOnce. Example with the defaults at role level 10 or above: the
        /// limit is 20 + 10 = 30, so with 25 in flight and 5 sync loads done, the remaining lower
        /// queues are skipped this frame.
        /// </summary>
        private static void UpdateDownloads()
        {
            syncLoadCountOnce = 0;
            for(int i = waitLoadPriorityQueues.Length - 1; i >= 0; i--)
            {
                if (syncLoadCountOnce + downloadingCount >= GetLimitMaxDownloadCount() + maxSyncLoadingCountOnce)
                {
                    break;
                }
                UpdateDownloadInPriority((LoadPriority)i);
            }
        }

        /// <summary>
        /// Tries every item in order rather than stopping at the first refusal, so later items can
        /// still complete from a cache or be cancelled while the caps are full. Items that started,
        /// completed or were cancelled are unlinked; refused items keep their place.
        /// </summary>
        private static void UpdateDownloadInPriority(LoadPriority loadPriority)
        {
            var waitLoadQueue = waitLoadPriorityQueues[(int)loadPriority];
            if (waitLoadQueue.Count <= 0)
            {
                return;
            }
            LinkedListNode<LoadItem> cur = waitLoadQueue.First;
            while(cur != null)
            {
                LoadItem doloadItem = cur.Value;
                bool isNeedDownload = doloadItem.loadRequesterFlag != 0;

                bool isDownloading = false;
                if(isNeedDownload)
                {
                    if (WebGLLoadCache.IsUseCache())
                    {
                        isDownloading = DownloadAssetBundleInFileSystem(doloadItem);
                    }
                    else
                    {
                        isDownloading = DownloadAssetBundleInWeb(doloadItem);
                    }
                }
                else
                {
                    isDownloading = true;
                    OnDownloadCancel(doloadItem);
                }

                if (isDownloading)
                {
                    // Advance before removing, because LinkedList.Remove detaches the node and its
                    // Next becomes null.
                    var tmpNode = cur;
                    cur = cur.Next;
                    waitLoadQueue.Remove(tmpNode);
                }
                else
                {
                    cur = cur.Next;
                }
            }
        }

        /// <summary>
        /// Does not consult loadingDic or WebGLBundleCache, so each call queues its own item,
        /// always in the High queue, and adds size to both byte statistics. Lua items never enter
        /// loadingDic, so CancleDownload and TryChangeDownloadPriority cannot reach them.
        /// </summary>
        public static void DownloadLuaAssetBundle(string bundleName, string md5, int size, Action<AssetBundle, LoadResult> complete)
        {
            if (!isInitialized)
            {
                return;
            }
            if (string.IsNullOrEmpty(bundleName) || string.IsNullOrEmpty(md5))
            {
                Debug.LogErrorFormat("[WebGLLoadUtility] DownloadLuaAssetBundle失败，加载的bundle不在manifest中 bundleName={0}, md5={1}", bundleName, md5);
                complete(null, LoadResult.NotExists);
                return;
            }

            downloadedAssetBundleSize += size;
            totalDownloadedAssetBundleSize += size;

            LoadItem loadItem = loadObjectPool.Get();
            loadItem.bundleName = bundleName;
            loadItem.md5 = md5;
            loadItem.extension = string.Empty;
            loadItem.size = size;
            loadItem.timeout = CalTimeoutBySize(size);
            loadItem.completes = ListPool<Action<AssetBundle, LoadResult>>.Get();
            loadItem.completes.Add(complete);
            loadItem.isLua = true;
            loadItem.loadRequesterFlag |= (int)LoadRequester.Unknown; // 临时指定， 支持没有添加加载请求下载管理， 因为资源加载必须先配置, 加载接口才能下载资源。
            waitLoadPriorityQueues[(int)LoadPriority.High].AddLast(loadItem);
            if (loadItem.loadPriority >= LoadPriority.UIRenderSync)
            {
                UpdateDownloadInPriority(loadItem.loadPriority);
            }
        }

        /// <summary>
        /// Only clears the requester's bit; the item stays queued or in flight. If the flag reaches
        /// 0 while the item is still queued, the next drain cancels it. Once started, the download
        /// runs to completion and still calls every stored callback, including the cancelling
        /// requester's.
        /// </summary>
        public static void CancleDownload(string bundleName, LoadRequester loadRequester)
        {
            if (!loadingDic.TryGetValue(bundleName, out var loadItem))
            {
                return;
            }
            
            if ((loadItem.loadRequesterFlag & (int)loadRequester) == 0)
            {
                return;
            }

            loadItem.loadRequesterFlag &= ~(int)loadRequester;
        }

        /// <summary>
        /// Only raises priority. A queued item moves to the tail of the higher queue. An in-flight
        /// item only has its field changed, which decides where a retry is queued and its group on
        /// the next attempt. LinkedList Contains and Remove scan the queue linearly.
        /// </summary>
        public static void TryChangeDownloadPriority(string bundleName, LoadPriority newLoadPriority)
        {
            if (!loadingDic.TryGetValue(bundleName, out var loadItem))
            {
                return;
            }
            
            var curLoadPriority = loadItem.loadPriority;
            if (newLoadPriority > curLoadPriority)
            {
                if(waitLoadPriorityQueues[(int)curLoadPriority].Contains(loadItem))
                {
                    waitLoadPriorityQueues[(int)curLoadPriority].Remove(loadItem);
                    loadItem.loadPriority = newLoadPriority;
                    waitLoadPriorityQueues[(int)newLoadPriority].AddLast(loadItem);
                }
                else
                {
                    loadItem.loadPriority = newLoadPriority;
                }
            }
        }

        /// <summary>
        /// Returns false, with callback false, for unknown or packaged names. It also returns
        /// false, with callback true, when nothing needs fetching. True means downloads were
        /// queued; the callback then fires once after the last one finishes, with that bundle's
        /// name and false if any failed. Loaded bundles are released from WebGLBundleCache at once,
        /// or after cacheTime when positive.
        /// </summary>
        public static bool StealDownload(string bundleName, bool includeDeps, Action<string, bool> callback, int cacheTime = 0)
        {
            if (!WebGLAssetBundleManifest.TryGetInfo(bundleName, out string md5, out int size, out string lzmaName) ||
                !string.IsNullOrEmpty(lzmaName))
            {
                callback(bundleName, false);
                return false;
            }
            List<string> downloadList = ListPool<string>.Get();
            if (!downloadedAbNameSet.Contains(bundleName))
            {
                downloadList.Add(bundleName);
            }
                
            if (includeDeps)
            {
                List<string> bundleDepsList = WebGLAssetBundleManifest.GetABDepList(bundleName);
                foreach (var item in bundleDepsList)
                {
                    if (!downloadedAbNameSet.Contains(item))
                    {
                        downloadList.Add(item);
                    }
                }
            }

            int totalCount = downloadList.Count;
            if (totalCount <= 0)
            {
                ListPool<string>.Release(downloadList);
                callback(bundleName, true);
                return false;
            }

            // Shared by every closure below. Example: with three names queued, the third
            // completion raises loadedCount to 3 and fires the callback. A completion that happens
            // synchronously inside DownloadAssetBundle, such as a cache hit, counts the same way.
            int loadedCount = 0;
            bool loadSucc = true;
            foreach (var item in downloadList)
            {
                DownloadAssetBundle(item, (AssetBundle ab, LoadResult loadResult) => {
                    if (!isInitialized)
                    {
                        return;
                    }
                    if (loadResult == LoadResult.Succ)
                    {
                        if (cacheTime > 0)
                        {
                            WebGLBundleCache.DelayReleaseAssetBundle(item, cacheTime);
                        }
                        else
                        {
                            WebGLBundleCache.ReleaseAssetBundle(item);
                        }
                    }
                    else
                    {
                        loadSucc = false;
                    }

                    loadedCount++;
                    if (loadedCount >= totalCount)
                    {
                        callback(item, loadSucc);
                    }
                }, LoadPriority.Steal, LoadRequester.Steal);

            }

            // Releasing the list here is fine because each closure captured its own name string,
            // not the list.
            ListPool<string>.Release(downloadList);

            return true;
        }

        // 只要后缀名对的上就行，这样能兼容LoadProgress没下载过或下载完后删除了streammingAsset与Cache的文件情况 不兼容bundle被截短下载的情况
        public static bool IsInCache(string bundleName)
        {
            if (!WebGLAssetBundleManifest.TryGetInfo(bundleName, out string md5, out int size, out string lzmaName))
            {
                return false;
            }
            // The key is name_md5 without an extension; for example, ui_main with md5 ab12 checks
            // ui_main_ab12 in streaming assets and then in the cache files.
            string cacheName = string.Format("{0}_{1}", bundleName, md5);
            return !string.IsNullOrEmpty(WebGLLoadCache.GetStreamingAssetPath(cacheName)) || !string.IsNullOrEmpty(WebGLLoadCache.TryGetCacheFilePath(cacheName));
        }

        /// <summary>
        /// Refuses unknown and packaged names, and refuses already-requested names when the
        /// file-system cache is in use; otherwise it queues at StealLow. The callback fires once
        /// with this bundle's result, and a non-null bundle is released from WebGLBundleCache right
        /// away. Returns true once the request is handed to DownloadAssetBundle.
        /// </summary>
        public static bool StealDownloadLow(string bundleName, Action<string, bool> callback)
        {
            if (!WebGLAssetBundleManifest.TryGetInfo(bundleName, out string md5, out int size, out string lzmaName) ||
                !string.IsNullOrEmpty(lzmaName))
            {
                callback(bundleName, false);
                return false;
            }

            if (downloadedAbNameSet.Contains(bundleName) && WebGLLoadCache.IsUseCache())
            {
                callback(bundleName, false);
                return false;
            }

            bool loadSucc = true;
            DownloadAssetBundle(bundleName, (AssetBundle ab, LoadResult loadResult) => {
                if (!isInitialized)
                {
                    return;
                }
                if (loadResult == LoadResult.Succ)
                {
                    if (null != ab)
                    {
                        WebGLBundleCache.ReleaseAssetBundle(bundleName);
                    }
                }
                else
                {
                    loadSucc = false;
                }

                callback(bundleName, loadSucc);
            }, LoadPriority.StealLow, LoadRequester.Steal);

            return true;
        }

        /// <summary>
        /// Reads md5, size and package name from the manifest; an unknown name completes at once
        /// with NotExists. Before Initialize it returns without calling complete.
        /// </summary>
        public static void DownloadAssetBundle(string bundleName, Action<AssetBundle, LoadResult> complete, LoadPriority loadPriority, LoadRequester loadRequester)
        {
            if (!isInitialized)
            {
                return;
            }
            if (!WebGLAssetBundleManifest.TryGetInfo(bundleName, out string md5, out int size, out string lzmaName))
            {
                complete(null, LoadResult.NotExists);
                return;
            }

            ReqDownloadAssetBundle(bundleName, md5, string.Empty, size, lzmaName, complete, loadPriority, loadRequester);
        }

        /// <summary>
        /// Records the request under Unknown, a bit shared by every anonymous caller of the bundle,
        /// so CancleDownload with Unknown clears it for all of them.
        /// </summary>
        public static void DownloadAssetBundle(string bundleName, Action<AssetBundle, LoadResult> complete, LoadPriority loadPriority)
        {
            if (!isInitialized)
            {
                return;
            }
            if (!WebGLAssetBundleManifest.TryGetInfo(bundleName, out string md5, out int size, out string lzmaName))
            {
                complete(null, LoadResult.NotExists);
                return;
            }

            ReqDownloadAssetBundle(bundleName, md5, string.Empty, size, lzmaName, complete, loadPriority, LoadRequester.Unknown);
        }

        /// <summary>
        /// Takes md5, extension and size from the caller and never uses a package, so bundles that
        /// are not looked up in the manifest can still be fetched.
        /// </summary>
        public static void DownloadAssetBundle(string bundleName, string md5, string extension, int size, Action<AssetBundle, LoadResult> complete, LoadPriority loadPriority = LoadPriority.Normal)
        {
            if (!isInitialized)
            {
                return;
            }
            ReqDownloadAssetBundle(bundleName, md5, extension, size, string.Empty, complete, loadPriority, LoadRequester.Unknown);
        }

        /// <summary>
        /// Drains the WxSync queue right away instead of waiting for Update. syncLoadCountOnce is
        /// not reset here, so these loads count against the current pass's cap.
        /// </summary>
        public static void FlushWxSyncReqDownload()
        {
            UpdateDownloadInPriority(LoadPriority.WxSync);
        }

        /// <summary>
        /// Validates first, then returns a cached bundle, then merges into an item already in
        /// loadingDic, and only then queues a new item. The cache check is skipped only for
        /// StealLow with the file-system cache off, so such requests still queue a fetch.
        /// </summary>
        private static void ReqDownloadAssetBundle(string bundleName, string md5, string extension, int size, string lzmaName, Action<AssetBundle, LoadResult> complete, LoadPriority loadPriority, LoadRequester loadRequester)
        {
            if (string.IsNullOrEmpty(bundleName) || string.IsNullOrEmpty(md5))
            {
                WebGLLogs.LogError(WebGLLogType.Error_One, string.Format("[WebGLLoadUtility] DownloadAssetBundle失败，加载的bundle不在manifest中 bundleName={0}, md5={1}", bundleName, md5));
                complete(null, LoadResult.NotExists);
                return;
            }

            if (WebGLLoadCache.IsUseCache() || loadPriority != LoadPriority.StealLow)
            {
                AssetBundle assetBundle = WebGLBundleCache.GetAssetBundle(bundleName); // Same Name No Same MD5
                if (null != assetBundle)
                {
                    complete(assetBundle, LoadResult.Succ);
                    return;
                }
            }

            if (loadingDic.TryGetValue(bundleName, out var loadItem))
            {
                TryChangeDownloadPriority(bundleName, loadPriority);
                // A bit that is already set means the same requester asked twice. The request is
                // logged, but its callback is still added, so both callbacks fire.
                if ((loadItem.loadRequesterFlag & (int)loadRequester) != 0)
                {
                    Debug.LogErrorFormat("[WebGLLoadUtility] BigBug!!!, 同个模块在请求相同的资源加载 {0}, {1}, {2}", bundleName, loadItem.loadRequesterFlag, loadRequester);
                }
                loadItem.loadRequesterFlag |= (int)loadRequester;
                loadItem.completes.Add(complete);
                return;
            }

            // The statistics and the name set count each bundle name once, on the first request.
            if (!downloadedAbNameSet.Contains(bundleName))
            {
                downloadedAssetBundleSize += size;
                downloadedAsstetBundleCount++;
                downloadedAbNameSet.Add(bundleName);
            }

            loadItem = loadObjectPool.Get();
            loadItem.bundleName = bundleName;
            loadItem.lzmaName = lzmaName;
            loadItem.md5 = md5;
            loadItem.extension = extension;
            loadItem.size = size;
            loadItem.timeout = CalTimeoutBySize(size);
            loadItem.completes = ListPool<Action<AssetBundle, LoadResult>>.Get();
            loadItem.completes.Add(complete);
            loadItem.loadPriority = loadPriority;
            // OR-ed rather than assigned; a pooled item always comes back with the flag reset to 0
            // by Clear.
            loadItem.loadRequesterFlag |= (int)loadRequester;
            loadItem.isLua = false;
            loadItem.frameOnAddQueue = SRPTime.GetFrameCount();
            waitLoadPriorityQueues[(int)loadPriority].AddLast(loadItem);
            loadingDic.Add(bundleName, loadItem);
        }

        /// <summary>
        /// Returns true when the feature is on and either the item is WxSync, or the game is in
        /// full-screen view with more than busyQueueDownloadingCount downloads in flight and the
        /// item is UIRenderSync. Example with the defaults: at 11 in flight, a full-screen
        /// UIRenderSync item tries the host cache first; at 10 it does not.
        /// </summary>
        private static bool CalcIsUseWxSyncLoad(LoadItem loadItem)
        {
            if (!isUseSyncLoadFromWxCache)
            {
                return false;
            }
            if (loadItem.loadPriority == WebGLLoadUtility.LoadPriority.WxSync)
            {
                return true;
            }
            if (WebGLGameEngineEvent.isInFullScreenView && downloadingCount > busyQueueDownloadingCount 
                && loadItem.loadPriority == WebGLLoadUtility.LoadPriority.UIRenderSync)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Prefixes the current frame count and logs at error level.
        /// </summary>
        private static void DebugLog(string info)
        {
            Debug.LogErrorFormat($"【{SRPTime.GetFrameCount()}】{info} ");
        }
    }
}
