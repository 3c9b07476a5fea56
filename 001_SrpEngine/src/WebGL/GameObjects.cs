/*
 * Turns asset-bundle prefab requests into live GameObjects on a per-frame schedule and keeps
 * released instances in a per-prefab reuse pool. Each request becomes a GoItem record identified
 * by an int id, is queued by load priority, is polled in UpdateLoad until PrefabPools yields the
 * prefab, and is then instantiated by UpdateCreateGo under per-group and per-frame budgets before
 * its complete callback runs. Released instances are either parked under an inactive root for
 * reuse or destroyed. UpdateDestroy and UpdateCleanup walk their lists a bounded slice per frame,
 * and pooled instances expire by a level-based lifetime. All state is static; Initialize must run
 * before any request, and OnGameStop tears everything down.
 */
using SrpEngine;
using SrpEngine.Modules;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using WebGLBundlePreload = SrpEngine.WebGL;

namespace SrpEngine.WebGL
{
    public class GameObjects
    {
        /// <summary>
        /// Lets a caller take part in creation and pool reuse. OnCreate follows a fresh
        /// Instantiate, and OnGetInPool is called on the new owner with the previous owner's
        /// requester when a pooled instance is handed over. IsCanGetInObjPool is asked of a pooled
        /// item's requester whether the new requester may take that instance. Dispose runs from
        /// GoItem.Clear.
        /// </summary>
        public interface IRequester
        {
            public void OnCreate(GameObject gameObject);
            public void OnGetInPool(IRequester iOldRequester);
            public bool IsCanGetInObjPool(IRequester iRequester);
            public void Dispose();
        }

        /// <summary>
        /// Record for one request, from queueing through loading, creation and pooling until it is
        /// recycled into goItemPool. Clear resets every field except isInWaitDestroyList, because a
        /// recycled item can still be linked into waitDestroyList and the flag stops it from being
        /// added a second time when reused.
        /// </summary>
        class GoItem
        {
            public GameObject prefab;
            public GameObject go;

            /// <summary>
            /// Handle returned to callers; comes from ++goItemIncId, so valid ids start at 1 and 0
            /// always means failure.
            /// </summary>
            public int id;
            public string bundleName;
            public string assetName;
            public State state;
            public bool useGoPool;
            public WebGLLoadUtility.LoadPriority loadPriority = WebGLLoadUtility.LoadPriority.Normal;

            public Transform parent;
            public Action<int, GameObject> complete;
            public Action<GameObject> cleanup;

            /// <summary>
            /// Frame time at which the item entered the pool; 0 when not pooled, and UpdateDestroy
            /// only ages pooled items with a value above 0.
            /// </summary>
            public float intoPoolTime;
            public float lastAddExpTime;
            /// <summary>
            /// Index into lifeLevelUpExps and lifeTimes, kept between 0 and 3 by TryUpLifeLvel; it
            /// moves with the instance when a pooled object is reused.
            /// </summary>
            public short lifeLevel;
            public short lifeExp;
            public WebGLMemory.GoDestroyPolicy destroyPolicy;

            /// <summary>
            /// When true, a loaded item waits in LoadSuccAndPreLoadingAttachAsset until
            /// WebGLPreLoad reports its attachment assets, and only then is queued for creation.
            /// </summary>
            public bool isPreloadAttach;
            public bool isInWaitDestroyList;
            public int downloadingAttachABCount;
            public IRequester iRequester;

            public void Clear()
            {
                prefab = null;
                go = null;
                id = 0;
                bundleName = string.Empty;
                assetName = string.Empty;
                state = State.None;
                useGoPool = false;
                loadPriority = WebGLLoadUtility.LoadPriority.Normal;
                parent = null;
                complete = null;
                cleanup = null;
                intoPoolTime = 0;
                lastAddExpTime = 0;
                lifeLevel = 0;
                lifeExp = 0;
                destroyPolicy = WebGLMemory.GoDestroyPolicy.Normal;
                isPreloadAttach = false;
                downloadingAttachABCount = 0;
                if (iRequester != null)
                {
                    iRequester.Dispose();
                    iRequester = null;
                }
            }
        }

        /// <summary>
        /// Budget groups indexing maxCreateCountInFrames and curCreateCountInFrames; priorities map
        /// to a group through inLimitCountGroups or inLimitCountGroupsOnFullUI.
        /// </summary>
        enum LimitCountGroup
        {
            Steal,//偷的
            Low,
            Middle,
            High,
            Sync,
            Max,
        }

        /// <summary>
        /// Declaration order is relied on: InternalDestoryGo and TryGetGoInPool compare with &gt;=
        /// LoadSucc to decide whether a prefab reference must be released, and with &gt;=
        /// LoadSuccAndCreated to decide whether goCount counts the item. LoadSuccButCancelCreate
        /// therefore holds a prefab but no instance.
        /// </summary>
        enum State
        {
            None,
            WaitLoad,
            Loading,
            LoadFail,
            LoadCancel,
            LoadSucc,
            LoadSuccAndPreLoadingAttachAsset,
            LoadSuccAndPreLoadedAttachAsset,
            LoadSuccAndCreating,
            LoadSuccButCancelCreate,
            LoadSuccAndCreated,
            LoadSuccAndCreatedButInPool,
        }

        /// <summary>
        /// 对象池
        /// </summary>
        private static ObjectPool<GameObjects.GoItem> goItemPool = new ObjectPool<GameObjects.GoItem>(l =>
        {
            // Clear is the per-item callback given to the pool, so recycled records drop their
            // references and dispose any requester.
            l.Clear();
        });


        /// <summary>
        /// Pooled items keyed by prefab; new entries go to the tail and TryGetGoInPool searches
        /// from the head, so the oldest acceptable instance is reused first. Each list holds at
        /// most maxCountInPool entries.
        /// </summary>
        private static Dictionary<GameObject, LinkedList<GoItem>> goPool = new Dictionary<GameObject, LinkedList<GoItem>>();
        /// <summary>
        /// Items released with isDelayDestroy; they are handled at the start of the next Update,
        /// after cleanup callbacks and before the destroy scan.
        /// </summary>
        private static List<GoItem> delayDestroyList = new List<GoItem>();


        /// <summary>
        /// Maps each instance currently handed out to its item; entries are removed when the
        /// instance is pooled or destroyed, so pooled instances are not found here.
        /// </summary>
        private static Dictionary<GameObject, GoItem> usingGoItemDic = new Dictionary<GameObject, GoItem>();
        /// <summary>
        /// Maps live ids to items; OnReleaseGoItem removes the entry, so Release with an id whose
        /// item was recycled finds nothing and returns.
        /// </summary>
        private static Dictionary<int, GoItem> goItemIdDic = new Dictionary<int, GoItem>();

        /// <summary>
        /// One list per LoadPriority, indexed by its int value; linked lists allow cancelled,
        /// failed and loaded items to be unlinked during a scan.
        /// </summary>
        private static LinkedList<GoItem>[] waitLoadLists;
        /// <summary>
        /// One FIFO per LoadPriority of items whose prefab is ready and which wait to be
        /// instantiated.
        /// </summary>
        private static Queue<GoItem>[] wiatCreateQueues;

        /// <summary>
        /// Pooled items whose cleanup callback has not yet run; drained by UpdateCleanup.
        /// </summary>
        private static LinkedList<GoItem> waitCleanupList = new LinkedList<GoItem>();
        /// <summary>
        /// Every requested item, walked in slices by UpdateDestroy to unlink recycled records,
        /// clean up instances destroyed from outside and expire pooled ones.
        /// </summary>
        private static LinkedList<GoItem> waitDestroyList = new LinkedList<GoItem>();

        /// <summary>
        /// Collects items that need attachment preloading during an UpdateLoad scan; their requests
        /// start only after the scan finishes.
        /// </summary>
        private static List<GoItem> batchPreloadAttachList = new List<GoItem>();
        /// <summary>
        /// Complete callbacks are gathered here and run only after UpdateCreateGo's creation loop
        /// ends, so caller code that calls back into this class runs outside that loop.
        /// </summary>
        private static List<GoItem> batchCreateCallbackList = new List<GoItem>();

        private static GameObject goPoolRoot;

        private static int goItemIncId = 0;
        /// <summary>
        /// Experience gained each time a pooled instance is reused, granted at most once per
        /// addExpLimitTime of frame time.
        /// </summary>
        private static short addExpOnUes = 10;
        private static short addExpLimitTime = 5;
        /// <summary>
        /// Experience needed to leave each level. Example: from level 0, five reuses spaced at
        /// least 5 apart give 50 exp and level 1; lifeExp is not reset, so level 2 comes at 100,
        /// five reuses later.
        /// </summary>
        private static short[] lifeLevelUpExps = new short[]
        {
            50, 100, 200, 350,
        };
        /// <summary>
        /// Lifetime for pooled instances per lifeLevel; Initialize replaces these defaults
        /// according to WebGLMemory.memoryCapacity.
        /// </summary>
        private static short[] lifeTimes = new short[]
        {
            30, 60, 120, 300,
        };

        /// <summary>
        /// Cap per prefab list; releasing into a full list destroys the instance instead.
        /// </summary>
        private const int maxCountInPool = 100;

        /// <summary>
        /// When false, UpdateCreateGo no longer stops on its budgets, but Update still skips
        /// non-Sync queues once curTotalCreateCount reaches maxTotalCreateCount.
        /// </summary>
        public static bool isUseBudgetLimit = true;

        /// <summary>
        /// Instantiations allowed per frame across all priorities below Sync; curTotalCreateCount
        /// is zeroed in Update, so creations made by InternalCreate between frames count against
        /// the remainder of the previous frame.
        /// </summary>
        private static int maxTotalCreateCount = 10;
        private static int curTotalCreateCount = 0;

        private static int[] maxCreateCountInFrames;
        /// <summary>
        /// Zeroed at the start of each UpdateCreateGo call for its group, so each priority queue
        /// gets the group's full allowance; priorities sharing a group do not share it within a
        /// frame.
        /// </summary>
        private static int[] curCreateCountInFrames;


        /// <summary>
        /// Priority-to-group tables; the OnFullUI table is used while
        /// WebGLGameEngineEvent.isInFullScreenView is set and moves most priorities to Low and
        /// Hight to Sync.
        /// </summary>
        private static LimitCountGroup[] inLimitCountGroups;
        private static LimitCountGroup[] inLimitCountGroupsOnFullUI;

        /// <summary>
        /// Resume points for the sliced walks over waitDestroyList and waitCleanupList; null means
        /// the next walk starts again from the head.
        /// </summary>
        private static LinkedListNode<GoItem> destroyIter;
        private static LinkedListNode<GoItem> cleanupIter;
        /// <summary>
        /// Every public entry point checks this flag; while it is false, requests fail or are
        /// ignored.
        /// </summary>
        private static bool isInitialized = false;

        public static int goCount = 0;
        public static int goCountInPool = 0;
        public static int goMemPolicyCountInPool = 0;
        public static int waitLoadCount = 0;
        public static int waitCreatCount = 0;

        /// <summary>
        /// Must run before any request: builds the pool root, the per-priority queues, the lifetime
        /// table and the budget tables.
        /// </summary>
        public static void Initialize()
        {
            isInitialized = true;

            // The root is inactive, so instances parented under it are inactive in the hierarchy;
            // DontDestroyOnLoad keeps the pool alive across scene loads.
            goPoolRoot = new GameObject();
            goPoolRoot.name = "WebGLGoPool";
            goPoolRoot.SetActive(false);
            GameObject.DontDestroyOnLoad(goPoolRoot);

            // Sized by LoadPriority.Max and indexed by (int)priority, so every priority below Max
            // has its own list and queue.
            waitLoadLists = new LinkedList<GoItem>[(int)WebGLLoadUtility.LoadPriority.Max];
            for (var i = 0; i < waitLoadLists.Length; i++)
            {
                waitLoadLists[i] = new LinkedList<GoItem>();
            }

            wiatCreateQueues = new Queue<GoItem>[(int)WebGLLoadUtility.LoadPriority.Max];
            for (var i = 0; i < wiatCreateQueues.Length; i++)
            {
                wiatCreateQueues[i] = new Queue<GoItem>();
            }

            // Capacities other than these three keep the default lifetimes of 30 to 300.
            if (WebGLMemory.memoryCapacity == WebGLMemory.MemoryCapacity.Low)
            {
                lifeTimes = new short[]
                {
                    60, 180, 300, 600,
                };
            }
            else if (WebGLMemory.memoryCapacity == WebGLMemory.MemoryCapacity.Normal)
            {
                lifeTimes = new short[]
                {
                    180, 300, 600, 1200,
                };
            }
            else if (WebGLMemory.memoryCapacity == WebGLMemory.MemoryCapacity.Hight)
            {
                lifeTimes = new short[]
                {
                    240, 360, 600, 1200,
                };
            }

            // A priority left out of this table keeps the array default 0, which is
            // LimitCountGroup.Steal.
            inLimitCountGroups = new LimitCountGroup[(int)WebGLLoadUtility.LoadPriority.Max];
            inLimitCountGroups[(int)WebGLLoadUtility.LoadPriority.RequestBase] = LimitCountGroup.Steal;

            inLimitCountGroups[(int)WebGLLoadUtility.LoadPriority.ActorAnimationClip] = LimitCountGroup.Low;
            inLimitCountGroups[(int)WebGLLoadUtility.LoadPriority.CommonAsset] = LimitCountGroup.Low;
            inLimitCountGroups[(int)WebGLLoadUtility.LoadPriority.UIAtlasSprite] = LimitCountGroup.Low;

            inLimitCountGroups[(int)WebGLLoadUtility.LoadPriority.Other] = LimitCountGroup.Middle;
            inLimitCountGroups[(int)WebGLLoadUtility.LoadPriority.RenderShader] = LimitCountGroup.Middle;
            inLimitCountGroups[(int)WebGLLoadUtility.LoadPriority.RenderTexture] = LimitCountGroup.Middle;
            inLimitCountGroups[(int)WebGLLoadUtility.LoadPriority.RenderMesh] = LimitCountGroup.Middle;

            inLimitCountGroups[(int)WebGLLoadUtility.LoadPriority.Normal] = LimitCountGroup.High;

            inLimitCountGroups[(int)WebGLLoadUtility.LoadPriority.PVEMonster] = LimitCountGroup.High;
            inLimitCountGroups[(int)WebGLLoadUtility.LoadPriority.PVPOther] = LimitCountGroup.High;
            inLimitCountGroups[(int)WebGLLoadUtility.LoadPriority.PVPMaster] = LimitCountGroup.High;

            inLimitCountGroups[(int)WebGLLoadUtility.LoadPriority.Hight] = LimitCountGroup.High;

            inLimitCountGroups[(int)WebGLLoadUtility.LoadPriority.LogicSync] = LimitCountGroup.Sync;
            inLimitCountGroups[(int)WebGLLoadUtility.LoadPriority.Sync] = LimitCountGroup.Sync;
            inLimitCountGroups[(int)WebGLLoadUtility.LoadPriority.RenderSync] = LimitCountGroup.Sync;
            inLimitCountGroups[(int)WebGLLoadUtility.LoadPriority.AnimatorSync] = LimitCountGroup.Sync;

            inLimitCountGroupsOnFullUI = new LimitCountGroup[(int)WebGLLoadUtility.LoadPriority.Max];
            inLimitCountGroupsOnFullUI[(int)WebGLLoadUtility.LoadPriority.RequestBase] = LimitCountGroup.Steal;

            inLimitCountGroupsOnFullUI[(int)WebGLLoadUtility.LoadPriority.ActorAnimationClip] = LimitCountGroup.Low;
            inLimitCountGroupsOnFullUI[(int)WebGLLoadUtility.LoadPriority.CommonAsset] = LimitCountGroup.Low;
            inLimitCountGroupsOnFullUI[(int)WebGLLoadUtility.LoadPriority.UIAtlasSprite] = LimitCountGroup.Low;
            inLimitCountGroupsOnFullUI[(int)WebGLLoadUtility.LoadPriority.Other] = LimitCountGroup.Low;
            inLimitCountGroupsOnFullUI[(int)WebGLLoadUtility.LoadPriority.RenderShader] = LimitCountGroup.Low;
            inLimitCountGroupsOnFullUI[(int)WebGLLoadUtility.LoadPriority.RenderTexture] = LimitCountGroup.Low;
            inLimitCountGroupsOnFullUI[(int)WebGLLoadUtility.LoadPriority.RenderMesh] = LimitCountGroup.Low;
            inLimitCountGroupsOnFullUI[(int)WebGLLoadUtility.LoadPriority.Normal] = LimitCountGroup.Low;

            inLimitCountGroupsOnFullUI[(int)WebGLLoadUtility.LoadPriority.PVEMonster] = LimitCountGroup.High;
            inLimitCountGroupsOnFullUI[(int)WebGLLoadUtility.LoadPriority.PVPOther] = LimitCountGroup.High;
            inLimitCountGroupsOnFullUI[(int)WebGLLoadUtility.LoadPriority.PVPMaster] = LimitCountGroup.High;

            // In full-screen view Hight uses the Sync group allowance of 10 per call, but it is
            // still checked against the total budget, since the bypass in UpdateCreateGo tests the
            // priority and not the group.
            inLimitCountGroupsOnFullUI[(int)WebGLLoadUtility.LoadPriority.Hight] = LimitCountGroup.Sync;

            inLimitCountGroupsOnFullUI[(int)WebGLLoadUtility.LoadPriority.LogicSync] = LimitCountGroup.Sync;
            inLimitCountGroupsOnFullUI[(int)WebGLLoadUtility.LoadPriority.Sync] = LimitCountGroup.Sync;
            inLimitCountGroupsOnFullUI[(int)WebGLLoadUtility.LoadPriority.RenderSync] = LimitCountGroup.Sync;

            inLimitCountGroupsOnFullUI[(int)WebGLLoadUtility.LoadPriority.AnimatorSync] = LimitCountGroup.Sync;


            // Example in normal view: with 12 Normal (High group, 4) items queued, 4 are created
            // this frame; Other (Middle, 2) can then add 2 more, because the total of 6 is still
            // under 10.
            maxTotalCreateCount = 10;

            curCreateCountInFrames = new int[(int) LimitCountGroup.Max];

            maxCreateCountInFrames = new int[(int)LimitCountGroup.Max];
            maxCreateCountInFrames[(int)LimitCountGroup.Steal] = 1;
            maxCreateCountInFrames[(int)LimitCountGroup.Low] = 1;
            maxCreateCountInFrames[(int)LimitCountGroup.Middle] = 2;
            maxCreateCountInFrames[(int)LimitCountGroup.High] = 4;
            maxCreateCountInFrames[(int)LimitCountGroup.Sync] = 10;
        }


        /// <summary>
        /// Resets all static state so that Initialize can run again; afterwards Release is ignored
        /// and ReleaseInObj destroys the object directly.
        /// </summary>
        public static void OnGameStop()
        {
            isInitialized = false;

            goPool.Clear();
            waitLoadLists = null;
            wiatCreateQueues = null;
            maxCreateCountInFrames = null;
            curCreateCountInFrames = null;

            curTotalCreateCount = 0;


            delayDestroyList.Clear();

            waitDestroyList.Clear();
            waitCleanupList.Clear();

            batchPreloadAttachList.Clear();
            batchCreateCallbackList.Clear();

            goItemPool.Clear();

            usingGoItemDic.Clear();
            goItemIdDic.Clear();


            destroyIter = null;
            cleanupIter = null;

            // Destroying the root also destroys every pooled instance parented under it.
            GameObject.Destroy(goPoolRoot);

            goItemIncId = 0;

            goCount = 0;
            goCountInPool = 0;

            goMemPolicyCountInPool = 0;
            waitLoadCount = 0;
            waitCreatCount = 0;
        }


        /// <summary>
        /// 不可用于业务层
        /// </summary>
        /// <param name="bundleNameId"></param>
        /// <param name="assetNameId"></param>
        /// <param name="useGoPool"></param>
        /// <param name="parent"></param>
        /// <returns></returns>
        public static GameObject TryGetOrCreateInId(int bundleNameId, int assetNameId, bool useGoPool, Transform parent = null)
        {
            // Resolves both ids through StringPool, then takes the synchronous path.
            var bundleName = StringPool.IdToLuaString(bundleNameId);
            var assetName = StringPool.IdToLuaString(assetNameId);
            return TryGetOrCreate(bundleName, assetName, useGoPool, parent);
        }


        /// <summary>
        /// 不可用于业务层
        /// </summary>
        /// <param name="bundleName"></param>
        /// <param name="assetName"></param>
        /// <param name="useGoPool"></param>
        /// <param name="parent"></param>
        /// <returns></returns>
        public static GameObject TryGetOrCreate(string bundleName, string assetName, bool useGoPool, Transform parent = null)
        {
            // Synchronous variant: it returns an instance only if PrefabPools can hand over the
            // prefab right now at LogicSync priority, and it has no callback. No id is returned,
            // so the instance can only be released through ReleaseInObj.
            if (!isInitialized)
            {
                return null;
            }

            var prefab = PrefabPools.Instance.TryGetOrLoadPrefab(
                bundleName, assetName, WebGLLoadUtility.LoadPriority.LogicSync, false);
            if (null == prefab)
            {
                return null;
            }

            var goItem = goItemPool.Get();
            goItem.id = ++goItemIncId;
            goItem.bundleName = bundleName;
            goItem.assetName = assetName;
            goItem.prefab = prefab;
            goItem.useGoPool = useGoPool;
            goItem.parent = parent;
            goItem.loadPriority = WebGLLoadUtility.LoadPriority.LogicSync;
            // The item counts as created from the start; on a pool hit TryGetGoInPool takes over
            // the pooled instance, otherwise a new one is instantiated below.
            goItem.state = State.LoadSuccAndCreated;

            goItemIdDic.Add(goItem.id, goItem);


            if (!TryGetGoInPool(goItem))
            {
                goItem.go = GameObject.Instantiate(goItem.prefab, goItem.parent);
                if (goItem.iRequester != null)
                {
                    goItem.iRequester.OnCreate(goItem.go);
                }

                (WebGLProfiles.GetProfile(WebGLProfileType.WebGLGoProfile) as WebGLGoProfile).OnCreateGameObject(bundleName, assetName, goItem.go, goItem.loadPriority);

                if (goItem.parent == null)
                {
                    GameObject.DontDestroyOnLoad(goItem.go);
                }

                // The destroy policy is read only for new instances; reused ones carry over the
                // policy of the pooled item.
                goItem.destroyPolicy = WebGLBundleCache.baseRes.GetGoDestroyPolicy(bundleName, assetName);

                ++goCount;
            }

            usingGoItemDic.TryAdd(goItem.go, goItem);

            // The flag can already be true when a recycled record still linked in waitDestroyList
            // is reused, which stops a second link.
            if (!goItem.isInWaitDestroyList)
            {
                goItem.isInWaitDestroyList = true;
                waitDestroyList.AddLast(goItem);
            }

            return goItem.go;
        }


        /// <summary>
        /// 可用于业务层 CreateInIdWithRequester
        /// 创建后挂载
        /// </summary>
        /// <param name="bundleNameId"></param>
        /// <param name="assetNameId"></param>
        /// <param name="complete"></param>
        public static int CreateAndAttachInId(int bundleNameId, int assetNameId, bool useGoPool,
            Action<int, GameObject> complete, WebGLLoadUtility.LoadPriority loadPriority, Transform parent = null)
        {
            // Requests an instance whose attachment assets are preloaded before it is
            // instantiated; returns the id, or 0 after calling complete(0, null).
            var bundleName = StringPool.IdToLuaString(bundleNameId);
            var assetName = StringPool.IdToLuaString(assetNameId);

            return InternalCreate(bundleName, assetName, useGoPool, complete, loadPriority, parent, true, null);
        }


        /// <summary>
        /// Same as CreateAndAttachInId, with a requester and no parent.
        /// </summary>
        public static int CreateAndAttachInIdWithRequester(int bundleNameId, int assetNameId, bool useGoPool,
            Action<int, GameObject> complete, WebGLLoadUtility.LoadPriority loadPriority, IRequester iRequester)
        {
            var bundleName = StringPool.IdToLuaString(bundleNameId);
            var assetName = StringPool.IdToLuaString(assetNameId);

            return InternalCreate(bundleName, assetName, useGoPool, complete, loadPriority, null, true, iRequester);
        }


        /// <summary>
        /// Requests an instance without attachment preloading.
        /// </summary>
        public static int CreateInId(int bundleNameId, int assetNameId, bool useGoPool,
            Action<int, GameObject> complete, WebGLLoadUtility.LoadPriority loadPriority, Transform parent = null)
        {
            var bundleName = StringPool.IdToLuaString(bundleNameId);
            var assetName = StringPool.IdToLuaString(assetNameId);

            return InternalCreate(bundleName, assetName, useGoPool, complete, loadPriority, parent, false, null);
        }


        public static int CreateInIdWithRequester(int bundleNameId, int assetNameId, bool useGoPool,
            Action<int, GameObject> complete, WebGLLoadUtility.LoadPriority loadPriority, IRequester iRequester)
        {
            var bundleName = StringPool.IdToLuaString(bundleNameId);
            var assetName = StringPool.IdToLuaString(assetNameId);

            return InternalCreate(bundleName, assetName, useGoPool, complete, loadPriority, null, false, iRequester);
        }


        /// <summary>
        /// String-named form of CreateInId.
        /// </summary>
        public static int Create(string bundleName, string assetName, bool useGoPool,
            Action<int, GameObject> complete, WebGLLoadUtility.LoadPriority loadPriority, Transform parent = null)
        {
            return InternalCreate(bundleName, assetName, useGoPool, complete, loadPriority, parent, false, null);
        }


        /// <summary>
        /// Validates the request, records it and queues it; the id is returned at once. complete
        /// later receives (id, go) from UpdateCreateGo, or (0, null) if loading fails. A request
        /// cancelled by Release never gets a callback.
        /// </summary>
        private static int InternalCreate(string bundleName, string assetName, bool useGoPool,
            Action<int, GameObject> complete, WebGLLoadUtility.LoadPriority loadPriority, Transform parent,
            bool isPreloadAttach, IRequester iRequester)
        {
            if (!isInitialized)
            {
                complete?.Invoke(0, null);
                return 0;
            }

            // Failure is reported synchronously: complete(0, null) runs before this returns 0.
            if (string.IsNullOrEmpty(bundleName) || string.IsNullOrEmpty(assetName) ||
                !WebGLAssetBundleManifest.IsExists(bundleName))
            {
                WebGLLogs.LogError(WebGLLogType.Error_One,
                    $"[GameObjects] Create失败, 资源不在manifest中 {bundleName}, {assetName}");

                complete?.Invoke(0, null);
                return 0;
            }


            var goItem = goItemPool.Get();
            goItem.id = ++goItemIncId;
            goItem.bundleName = bundleName;
            goItem.assetName = assetName;
            goItem.useGoPool = useGoPool;
            goItem.complete = complete;
            goItem.loadPriority = loadPriority;
            goItem.parent = parent;
            goItem.state = State.WaitLoad;
            goItem.isPreloadAttach = isPreloadAttach;
            goItem.iRequester = iRequester;

            // Appended to the tail, so requests of one priority are loaded in the order they were
            // made.
            waitLoadLists[(int)loadPriority].AddLast(goItem);
            goItemIdDic.Add(goItem.id, goItem);

            ++waitLoadCount;

            if (!goItem.isInWaitDestroyList)
            {
                goItem.isInWaitDestroyList = true;
                waitDestroyList.AddLast(goItem);
            }

            // Priorities at or above Hight (by enum order) get an immediate load pass over their
            // whole list and a create pass over their queue. If the prefab is already available,
            // complete may run with the id before InternalCreate returns it.
            if (goItem.loadPriority >= WebGLLoadUtility.LoadPriority.Hight)
            {
                UpdateLoad(waitLoadLists[(int)goItem.loadPriority]);
                UpdateCreateGo(goItem.loadPriority, wiatCreateQueues[(int)goItem.loadPriority]);
            }

            return goItem.id;
        }

        /// <summary>
        /// Releases by instance rather than id; returns false for non-GameObjects and for untracked
        /// or pooled instances. It skips the state checks and delay option of Release.
        /// </summary>
        public static bool ReleaseInObj(UnityEngine.Object obj, Action<GameObject> cleanup = null)
        {
            var goObj = obj as GameObject;
            if (null == goObj)
            {
                return false;
            }

            if (!isInitialized)
            {
                GameObject.Destroy(goObj);
                return false;
            }

            if (!usingGoItemDic.TryGetValue(goObj, out GoItem goItem))
            {
                return false;
            }

            goItem.cleanup = cleanup;
            InternalDestoryOrBackPool(goItem);
            return true;
        }


        /// <summary>
        /// Releases by id. What happens depends on the item's stage: loading requests are marked
        /// cancelled, queued creations are marked cancelled, and created instances are pooled or
        /// destroyed, at once or at the next Update.
        /// </summary>
        public static void Release(int goItemId, Action<GameObject> cleanup = null, bool isDelayDestroy = false)
        {
            if (!isInitialized)
            {
                return;
            }

            if (goItemId <= 0)
            {
                return;
            }

            if (!goItemIdDic.TryGetValue(goItemId, out GoItem goItem))
            {
                return;
            }

            // The dictionary key and the stored id should always match; a mismatch is logged and
            // ignored.
            if (goItemId != goItem.id)
            {
                Debug.LogErrorFormat("[GameObjects] Release, BigBug, 释放的id不一致: {0}, {1}, {2}, {3}",
                    goItem.bundleName, goItem.assetName, goItemId, goItem.id);
                return;
            }

            // Still loading: UpdateLoad unlinks the item on its next pass and releases any prefab
            // already obtained.
            if (goItem.state == State.WaitLoad || goItem.state == State.Loading ||
                goItem.state == State.LoadSuccAndPreLoadingAttachAsset ||
                goItem.state == State.LoadSuccAndPreLoadedAttachAsset)
            {
                goItem.state = State.LoadCancel;
                return;
            }

            // Waiting in a create queue: UpdateCreateGo drops it when it is dequeued.
            if (goItem.state == State.LoadSuccAndCreating)
            {
                goItem.state = State.LoadSuccButCancelCreate;
                return;
            }

            // Already cancelled or pooled, so releasing twice is a no-op; the pooled item keeps
            // its id until it is reused or expires.
            if (goItem.state == State.LoadCancel || goItem.state == State.LoadSuccButCancelCreate ||
                goItem.state == State.LoadSuccAndCreatedButInPool)
            {
                return;
            }

            goItem.cleanup = cleanup;

            // The cleanup is stored now; a duplicate delayed release is harmless because
            // InternalDestoryOrBackPool ignores items that are already pooled or cleared.
            if (isDelayDestroy)
            {
                delayDestroyList.Add(goItem);
                return;
            }

            InternalDestoryOrBackPool(goItem);
        }

        /// <summary>
        /// Call once per frame. The order is cleanup callbacks, delayed releases, the destroy
        /// slice, a total-budget reset, then load and create passes from the highest priority value
        /// down.
        /// </summary>
        public static void Update()
        {
            UpdateCleanup();
            UpdateDelayDestroy();
            UpdateDestroy();

            curTotalCreateCount = 0;

            if (waitLoadCount > 0)
            {
                for (var i = (int)WebGLLoadUtility.LoadPriority.Max - 1; i >= 0 ; --i)
                {
                    UpdateLoad(waitLoadLists[i]);
                }
            }


            if (waitCreatCount > 0)
            {
                for (var i = (int)WebGLLoadUtility.LoadPriority.Max - 1; i >= 0; --i)
                {
                    // Sync and higher priorities are always processed; lower ones only while the
                    // frame's total budget remains.
                    if ((WebGLLoadUtility.LoadPriority)i >= WebGLLoadUtility.LoadPriority.Sync ||
                        curTotalCreateCount < maxTotalCreateCount)
                    {
                        UpdateCreateGo((WebGLLoadUtility.LoadPriority)i, wiatCreateQueues[i]);
                    }
                }
            }
        }

        static void UpdateDelayDestroy()
        {
            for (var i = 0; i < delayDestroyList.Count; ++i)
            {
                InternalDestoryOrBackPool(delayDestroyList[i]);
            }

            delayDestroyList.Clear();
        }

        /// <summary>
        /// One pass over a priority list. It polls each item's prefab and moves finished items to
        /// the create queue; cancelled and failed items are dropped here. The next node is captured
        /// before the current one may be unlinked.
        /// </summary>
        private static void UpdateLoad(LinkedList<GoItem> waitLoadList)
        {
            var node = waitLoadList.First;
            while (node != null)
            {
                var goItem = node.Value;
                var next = node;
                node = node.Next;

                // Cancelled: unlink, release the prefab if one was already obtained (preloading
                // items hold one), and recycle without a callback.
                if (goItem.state == State.LoadCancel)
                {
                    waitLoadList.Remove(next);
                    --waitLoadCount;

                    if (goItem.prefab != null)
                    {
                        PrefabPools.Instance.ReleasePrefab(goItem.bundleName, goItem.assetName);
                    }

                    OnReleaseGoItem(goItem);

                    continue;
                }

                if (goItem.state == State.Loading && PrefabPools.Instance.IsLoadPrefabFail(goItem.bundleName, goItem.assetName))
                {
                    goItem.state = State.LoadFail;
                }

                if (goItem.state == State.WaitLoad || goItem.state == State.Loading)
                {
                    // The last TryGetOrLoadPrefab argument is true only on the first poll for this
                    // item.
                    bool isFirstLoad = goItem.state == State.WaitLoad;

                    goItem.state = State.Loading;

                    var prefab = PrefabPools.Instance.TryGetOrLoadPrefab(
                        goItem.bundleName, goItem.assetName, goItem.loadPriority, isFirstLoad);

                    if (null != prefab)
                    {
                        goItem.prefab = prefab;
                        // Items needing preloading stay in this list and are revisited on every
                        // pass until the preload callback sets LoadSuccAndPreLoadedAttachAsset.
                        if (goItem.isPreloadAttach)
                        {
                            goItem.state = State.LoadSuccAndPreLoadingAttachAsset;
                            batchPreloadAttachList.Add(goItem);
                        }
                        else
                        {
                            goItem.state = State.LoadSucc;
                        }
                    }
                }


                if (goItem.state == State.LoadSuccAndPreLoadedAttachAsset)
                {
                    goItem.state = State.LoadSucc;
                }


                // Moves to the create queue in the LoadSuccAndCreating state; any Release from now
                // on only marks LoadSuccButCancelCreate.
                if (goItem.state == State.LoadSucc)
                {
                    waitLoadList.Remove(next);
                    --waitLoadCount;

                    goItem.state = State.LoadSuccAndCreating;

                    wiatCreateQueues[(int)goItem.loadPriority].Enqueue(goItem);
                    ++waitCreatCount;
                }
                else if (goItem.state == State.LoadFail)
                {
                    WebGLLogs.LogError(WebGLLogType.Error_One,
                        $"[GameObjects]UpdateLoad, 加载失败, {goItem.bundleName}, {goItem.assetName}");

                    waitLoadList.Remove(next);
                    --waitLoadCount;

                    // complete is copied because the item is recycled before the callback runs and
                    // must not be read afterward.
                    var completeCopy = goItem.complete;
                    OnReleaseGoItem(goItem);

                    if (completeCopy != null)
                    {
                        completeCopy(0, null);
                    }
                }
            }

            // Preload requests are started only after the scan has finished.
            while (batchPreloadAttachList.Count > 0)
            {
                var goItem = batchPreloadAttachList[0];
                batchPreloadAttachList.RemoveAt(0);

                TryPreloadAttachAsset(goItem);
            }
        }

        /// <summary>
        /// Drains one priority queue within its group's allowance and the frame total, then runs
        /// the complete callbacks. Example: in full-screen view Normal maps to Low, so only one
        /// Normal instance is created per call.
        /// </summary>
        private static void UpdateCreateGo(WebGLLoadUtility.LoadPriority priority, Queue<GoItem> waitQueue)
        {
            var group = (int) (WebGLGameEngineEvent.isInFullScreenView ?
                inLimitCountGroupsOnFullUI[(int) priority] :
                inLimitCountGroups[(int)priority]);
            curCreateCountInFrames[group] = 0;

            while (waitQueue.Count > 0)
            {
                // Priorities at Sync or above are never stopped by a budget.
                if (isUseBudgetLimit && priority < WebGLLoadUtility.LoadPriority.Sync && 
                    (curTotalCreateCount >= maxTotalCreateCount ||
                    curCreateCountInFrames[group] >= maxCreateCountInFrames[group]))
                {
                    break;
                }

                var goItem = waitQueue.Dequeue();
                --waitCreatCount;

                // Dropped requests release their prefab and do not count against the budget.
                if (goItem.state == State.LoadSuccButCancelCreate)
                {
                    PrefabPools.Instance.ReleasePrefab(goItem.bundleName, goItem.assetName);
                    OnReleaseGoItem(goItem);
                }
                else
                {
                    ++curTotalCreateCount;
                    ++curCreateCountInFrames[group];

                    goItem.state = State.LoadSuccAndCreated;
                    // A new instance is instantiated only when the pool has no usable one; a
                    // pooled instance has already been activated, reparented and given attach
                    // priorities by TryGetGoInPool.
                    if (!TryGetGoInPool(goItem))
                    {
                        ++goCount;

                        goItem.go = GameObject.Instantiate(goItem.prefab, goItem.parent);
                        if (goItem.iRequester != null)
                        {
                            goItem.iRequester.OnCreate(goItem.go);
                        }

                        (WebGLProfiles.GetProfile(WebGLProfileType.WebGLGoProfile) as WebGLGoProfile).
                            OnCreateGameObject(goItem.bundleName, goItem.assetName, goItem.go, goItem.loadPriority);


                        goItem.destroyPolicy = WebGLBundleCache.baseRes.GetGoDestroyPolicy(goItem.bundleName, goItem.assetName);

                        if (goItem.parent == null)
                        {
                            GameObject.DontDestroyOnLoad(goItem.go);
                        }

                        UpdateAttachLoadPriority(goItem);
                    }

                    usingGoItemDic.TryAdd(goItem.go, goItem);

                    // The parent is needed only for placement, so the item stops holding it once
                    // the instance exists.
                    goItem.parent = null;

                    batchCreateCallbackList.Add(goItem);
                }
            }

            while (batchCreateCallbackList.Count > 0)
            {
                var goItem = batchCreateCallbackList[0];
                batchCreateCallbackList.RemoveAt(0);

                // complete is cleared before it is invoked, so each request's callback runs at
                // most once.
                var completeCopy = goItem.complete;
                goItem.complete = null;
                if (completeCopy != null)
                {
                    completeCopy(goItem.id, goItem.go);
                }
            }
        }

        /// <summary>
        /// Asks WebGLPreLoad to load the prefab's attachment assets at the item's priority. The
        /// callback advances the item only while it is still waiting, so a request cancelled in the
        /// meantime is not revived, and the callback does nothing after OnGameStop.
        /// </summary>
        private static void TryPreloadAttachAsset(GoItem goItem)
        {
            WebGLPreLoad.LoadAttachAsset(goItem.prefab, () =>
            {
                if (!isInitialized)
                {
                    return;
                }

                if (goItem.state == State.LoadSuccAndPreLoadingAttachAsset)
                {
                    goItem.state = State.LoadSuccAndPreLoadedAttachAsset;
                }
            }, goItem.loadPriority, 10);
        }

        /// <summary>
        /// Passes the item's priority on to the attach components found on the instance.
        /// Non-preloaded Sync items use RenderSync instead, and the animation attach never gets
        /// less than ActorAnimationClip by enum order.
        /// </summary>
        private static void UpdateAttachLoadPriority(GoItem goItem)
        {
            var go = goItem.go;
            var priority = goItem.loadPriority;

            if (!goItem.isPreloadAttach && goItem.loadPriority == WebGLLoadUtility.LoadPriority.Sync)
            {
                priority = WebGLLoadUtility.LoadPriority.RenderSync;
            }

            var materialAttach = go.GetComponent<WebGLBundlePreload.MaterialAttach>();
            if (null != materialAttach)
            {
                materialAttach.SetLoadPriority(priority);
            }

            var meshAttach = go.GetComponent<WebGLBundlePreload.MeshAttach>();
            if (null != meshAttach)
            {
                meshAttach.SetLoadPriority(priority);
            }

            var shapeMeshAttach = go.GetComponent<WebGLBundlePreload.ShapeMeshAttach>();
            if (null != shapeMeshAttach)
            {
                shapeMeshAttach.SetLoadPriority(priority);
            }

            var animAttach = go.GetComponent<IAnimControllerAttach>();
            if (animAttach != null)
            {
                animAttach.SetLoadPriority(priority < WebGLLoadUtility.LoadPriority.ActorAnimationClip ?
                    WebGLLoadUtility.LoadPriority.ActorAnimationClip:priority);
            }
        }

        /// <summary>
        /// Tries to give goItem a pooled instance of the same prefab; returns true only when one
        /// was taken over. Pooling is skipped unless the new request sets useGoPool.
        /// </summary>
        private static bool TryGetGoInPool(GoItem goItem)
        {
            if (goItem.useGoPool && goPool.TryGetValue(goItem.prefab, out LinkedList<GoItem> list) && list.Count > 0)
            {
                var node = list.First;
                var remainGoItem = node.Value;
                while (node != null)
                {
                    if (node.Value.iRequester == null ||
                        node.Value.iRequester.IsCanGetInObjPool(goItem.iRequester))
                    {
                        //没有Requester的, 可以随便取入(Enqueue传入就算IRequester, 他也用不到).
                        //有Requester的, 那么检查业务层是否允许取入,
                        remainGoItem = node.Value;
                        break;
                    }
                    node = node.Next;
                }
                
                // Every pooled entry refused the new requester; the caller instantiates a new
                // object.
                if (node == null || remainGoItem == null)
                {
                    //全部都拒绝取入, 真悲哀, 你新new一个吧
                    return false;
                }

                // The chosen entry still has a pending cleanup callback, so it stays pooled and
                // the caller instantiates a new object instead.
                if (remainGoItem.cleanup != null)
                {
                    return false;
                }

                list.Remove(node);

                --goCountInPool;
                if (remainGoItem.destroyPolicy != WebGLMemory.GoDestroyPolicy.Normal)
                {
                    --goMemPolicyCountInPool;
                }

                if (list.Count <= 0)
                {
                    goPool.Remove(goItem.prefab);
                    LinkedListPool<GoItem>.Release(list);
                }

                // Unity reports a destroyed object as null. The entry is consumed either way, but
                // a destroyed instance makes this return false so the caller creates a new one.
                var isGoNotNull = null != remainGoItem.go;
                if (isGoNotNull)
                {
                    TryUpLifeLvel(remainGoItem);

                    // The reuse history follows the instance, so the new item inherits level,
                    // experience and destroy policy.
                    goItem.lifeLevel = remainGoItem.lifeLevel;
                    goItem.lifeExp = remainGoItem.lifeExp;
                    goItem.lastAddExpTime = remainGoItem.lastAddExpTime;
                    goItem.destroyPolicy = remainGoItem.destroyPolicy;
                    goItem.go = remainGoItem.go;

                    UpdateAttachLoadPriority(goItem);

                    goItem.go.SetActive(true);
                    goItem.go.transform.SetParent(goItem.parent, false);

                    goItem.intoPoolTime = 0;
                    // The transform is reset to the prefab's local values, because the pooled copy
                    // may have been moved or scaled while in use.
                    goItem.prefab.transform.GetLocalPositionAndRotation(out var pos, out var rot);
                    goItem.go.transform.SetLocalPositionAndRotation(pos, rot);
                    goItem.go.transform.localScale = goItem.prefab.transform.localScale;
                }

                // Each item that reached LoadSucc holds one prefab reference; the new item holds
                // its own, so the pooled record's reference is released before the record is
                // recycled.
                if (remainGoItem.state >= State.LoadSucc)
                {
                    PrefabPools.Instance.ReleasePrefab(remainGoItem.bundleName, remainGoItem.assetName);
                }

                if (goItem.iRequester != null)
                {
                    //take from poll 总是允许的
                    goItem.iRequester.OnGetInPool(remainGoItem.iRequester);
                }

                if (!isGoNotNull)
                {
                    WebGLLogs.LogError(WebGLLogType.Error_One,
                    $"[GameObjects] TryGetGoInPool，GameObject已被业务层非法释放, {remainGoItem.bundleName}, {remainGoItem.assetName}");
                }

                OnReleaseGoItem(remainGoItem);
                return isGoNotNull;
            }

            return false;
        }

        /// <summary>
        /// Adds reuse experience at most once per addExpLimitTime and raises the level by at most
        /// one per call, up to the last index of lifeLevelUpExps.
        /// </summary>
        private static void TryUpLifeLvel(GoItem goItem)
        {
            if (SRPTime.GetFrameTime() - goItem.lastAddExpTime >= addExpLimitTime)
            {
                goItem.lifeExp += addExpOnUes;
                goItem.lastAddExpTime = SRPTime.GetFrameTime();
                if (goItem.lifeExp >= lifeLevelUpExps[goItem.lifeLevel] &&
                    goItem.lifeLevel < lifeLevelUpExps.Length - 1)
                {
                    goItem.lifeLevel++;
                }
            }
        }

        /// <summary>
        /// Runs pending cleanup callbacks for pooled instances. Each visited entry costs 1 and each
        /// callback costs 10 more, so within the limit of 10 at most one callback runs per frame.
        /// Entries are unlinked whether or not their callback still applies.
        /// </summary>
        private static void UpdateCleanup()
        {
            if (cleanupIter == null)
            {
                cleanupIter = waitCleanupList.First;
            }

            var maxCount = 10;
            var count = 0;
            while (cleanupIter != null && count < maxCount)
            {
                var goItem = cleanupIter.Value;
                var next = cleanupIter;
                cleanupIter = cleanupIter.Next;
                ++count;

                waitCleanupList.Remove(next);

                // The callback only runs while the item is still pooled; an item already destroyed
                // and recycled is skipped.
                if (goItem.state == State.LoadSuccAndCreatedButInPool && goItem.cleanup != null)
                {
                    count += 10;
                    var cleanupCopy = goItem.cleanup;
                    // cleanup is cleared before the call, which also makes the instance reusable
                    // for TryGetGoInPool again.
                    goItem.cleanup = null;
                    cleanupCopy(goItem.go);
                }
            }
        }

        /// <summary>
        /// Walks up to 20 units of waitDestroyList per frame, resuming where the last walk stopped.
        /// A visit costs 1 and each destruction adds 5; handed-out live instances are only passed
        /// over.
        /// </summary>
        private static void UpdateDestroy()
        {
            if (destroyIter == null)
            {
                destroyIter = waitDestroyList.First;
            }

            var maxCount = 20;
            var count = 0;

            var timeSinceGameStart = SRPTime.GetFrameTime();
            while (destroyIter != null && count < maxCount)
            {
                var goItem = destroyIter.Value;
                var next = destroyIter;
                destroyIter = destroyIter.Next;

                ++count;

                // Recycled record: unlink it so that its flag matches its membership again.
                if (goItem.state == State.None)
                {
                    goItem.isInWaitDestroyList = false;
                    waitDestroyList.Remove(next);
                }
                else if(goItem.state == State.LoadSuccAndCreated && null == goItem.go)
                {
                    count += 5;

                    goItem.isInWaitDestroyList = false;
                    waitDestroyList.Remove(next);
                    InternalDestoryGo(goItem);
                }
                else if (goItem.state == State.LoadSuccAndCreatedButInPool && goItem.intoPoolTime > 0)
                {
                    // The remaining share of the level's lifetime is compared with
                    // WebGLMemory.curKillLessHpPercent. Example: lifetime 180, pooled for 150, so
                    // 30 / 180 ≈ 0.17; if the percent is 0.2 the instance is due. The short
                    // divisor is promoted, so this is a float division.
                    var timeSinceIntoPool = timeSinceGameStart - goItem.intoPoolTime;
                    var totalLife = lifeTimes[goItem.lifeLevel];
                    var lostLife = totalLife - timeSinceIntoPool;

                    if ((lostLife / totalLife) <= WebGLMemory.curKillLessHpPercent)
                    {
                        // When the memory policy keeps it, the instance stays pooled and only
                        // loses its experience; it is checked again on later walks.
                        if (!WebGLMemory.IsNeedDestroy(goItem.destroyPolicy))
                        {
                            goItem.lifeExp = 0;
                        }
                        else
                        {
                            --goCountInPool;
                            if (goItem.destroyPolicy != WebGLMemory.GoDestroyPolicy.Normal)
                            {
                                --goMemPolicyCountInPool;
                            }

                            count += 5;

                            goItem.isInWaitDestroyList = false;
                            waitDestroyList.Remove(next);

                            if (goPool.TryGetValue(goItem.prefab, out LinkedList<GoItem> list))
                            {
                                count += 5;

                                list.Remove(goItem);
                                if (list.Count <= 0)
                                {
                                    LinkedListPool<GoItem>.Release(list);
                                    goPool.Remove(goItem.prefab);
                                }
                            }

                            InternalDestoryGo(goItem);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Writes the message with the current frame count at error level.
        /// </summary>
        private static void DebugLog(string info)
        {
            Debug.LogErrorFormat($"【{SRPTime.GetFrameCount()}】{info} ");
        }

        /// <summary>
        /// Parks the instance in the pool if pooling is allowed, it is alive and the prefab's list
        /// is below maxCountInPool; otherwise destroys it. A stored cleanup runs only for pooled
        /// instances, later in UpdateCleanup, and is dropped unrun when the instance is destroyed.
        /// </summary>
        private static void InternalDestoryOrBackPool(GoItem goItem)
        {
            // Already recycled or pooled: repeated releases do nothing.
            if (goItem.state == State.None || goItem.state == State.LoadSuccAndCreatedButInPool)
            {
                return;
            }

            if (goItem.useGoPool && null != goItem.go)
            {
                if (!goPool.TryGetValue(goItem.prefab, out LinkedList<GoItem> list))
                {
                    list = LinkedListPool<GoItem>.Get();
                    goPool.Add(goItem.prefab, list);
                }

                if (list.Count < maxCountInPool)
                {
                    ++goCountInPool;
                    if (goItem.destroyPolicy != WebGLMemory.GoDestroyPolicy.Normal)
                    {
                        ++goMemPolicyCountInPool;
                    }

                    list.AddLast(goItem);

                    // Reparented without keeping world position; the inactive root deactivates it
                    // in the hierarchy.
                    goItem.go.transform.SetParent(goPoolRoot.transform, false);
                    goItem.intoPoolTime = SRPTime.GetFrameTime();  

                    goItem.state = State.LoadSuccAndCreatedButInPool;

                    if (goItem.cleanup != null)
                    {
                        waitCleanupList.AddLast(goItem);
                    }
                }
            }

            if (null != goItem.go)
            {
                // In both outcomes the instance is no longer handed out, so lookups by instance
                // stop finding it.
                usingGoItemDic.Remove(goItem.go);
            }

            if(goItem.state != State.LoadSuccAndCreatedButInPool)
            {
                InternalDestoryGo(goItem);
            }
        }

        /// <summary>
        /// Final teardown of one item. goCount is decremented for the created states
        /// (LoadSuccAndCreated and LoadSuccAndCreatedButInPool), and the prefab reference is
        /// released for every state from LoadSucc on, including queued or cancelled creations.
        /// </summary>
        private static void InternalDestoryGo(GoItem goItem)
        {
            if (null != goItem.go)
            {
                GameObject.Destroy(goItem.go);
            }

            if (goItem.state >= State.LoadSuccAndCreated)
            {
                --goCount;
            }

            if (goItem.state >= State.LoadSucc)
            {
                PrefabPools.Instance.ReleasePrefab(goItem.bundleName, goItem.assetName);
            }

            OnReleaseGoItem(goItem);
        }

        /// <summary>
        /// After this the id is unknown to Release, and the record returns to goItemPool for reuse.
        /// </summary>
        private static void OnReleaseGoItem(GoItem goItem)
        {
            goItemIdDic.Remove(goItem.id);
            goItemPool.Release(goItem);
        }

        #region for editor lua prebuild resource

        /// <summary>
        /// Finds bundle and asset names only for instances currently handed out; pooled or
        /// untracked ones return false with empty strings.
        /// </summary>
        public static bool TryGetGoAbAssetName(GameObject gameObject, out string abName, out string assetName)
        {
            abName = string.Empty;
            assetName = string.Empty;

            if (!usingGoItemDic.TryGetValue(gameObject, out GoItem goItem))
            {
                return false;
            }

            abName = goItem.bundleName;
            assetName = goItem.assetName;
            return true;
        }

        /// <summary>
        /// Returns the source prefab of a handed-out instance, or null for null, pooled or
        /// untracked objects.
        /// </summary>
        public static GameObject TryGetGoPrefab(GameObject gameObject)
        {
            if (null == gameObject || !usingGoItemDic.TryGetValue(gameObject, out GoItem goItem))
            {
                return null;
            }

            return goItem.prefab;
        }
        #endregion
    }
}
