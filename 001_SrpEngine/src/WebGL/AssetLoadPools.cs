/*
 * Reference-counted asset loading over per-type WebGLAssetPools, keyed by bundle and asset name
 * and queued by priority. A load call finds or creates one shared AssetItem and adds a reference
 * to it. It then either answers at once from a finished item or queues the item in the wait list
 * for its priority. Update drains those lists from the highest index down, polls each item's pool,
 * and runs completion callbacks in a batch after each list scan. Callers get an item id back and
 * give each reference up through Release or ReleaseInObj, which cancels a queued load or returns
 * the asset to its pool when the count reaches zero.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using SrpEngine.WebGL;

namespace SrpEngine.WebGL
{
    public class AssetLoadPools
    {
        /// <summary>
        /// Lifecycle of an item: WaitLoad when queued, Loading once polled, then LoadSucc or
        /// LoadFail. Items asked for attach preloading pass through the two LoadSuccAndPre states
        /// before LoadSucc. LoadCancel marks an item whose references all went while it was still
        /// in a wait list.
        /// </summary>
        public enum State
        {
            None,
            WaitLoad,
            Loading,
            LoadFail,
            LoadCancel,
            LoadSucc,
            LoadSuccAndPreLoadingAttachAsset,
            LoadSuccAndPreLoadedAttachAsset
        }

        /// <summary>
        /// One entry per bundle and asset name, shared by every caller of that pair; refCount
        /// counts outstanding load calls, and completes holds callbacks still waiting for the load
        /// to end.
        /// </summary>
        private class AssetItem
        {
            public int id;
            public string bundleName;
            public string assetName;
            public UnityEngine.Object asset;
            public WebGLLoadUtility.LoadPriority loadPriority;
            public bool isRetryDownloadAgain;
            public WebGLAssetPools pools;
            public List<Action<int, UnityEngine.Object>> completes = new List<Action<int, UnityEngine.Object>>();
            public State state;
            public int refCount;

            public bool isPreloadAttach;

            /// <summary>
            /// Resets every field, so a recycled item starts with id 0, no callbacks and state
            /// None.
            /// </summary>
            public void Clear()
            {
                id = 0;
                bundleName = string.Empty;
                assetName = string.Empty;
                asset = null;
                loadPriority = WebGLLoadUtility.LoadPriority.Steal;
                isRetryDownloadAgain = false;
                pools = null;
                completes.Clear();
                state = State.None;
                refCount = 0;
                isPreloadAttach = false;
            }

            /// <summary>
            /// Callbacks are copied into a pooled list of this call before running, so a callback
            /// that re-enters a load and adds to completes cannot change the list being iterated.
            /// </summary>
            public void LoadCallback()
            {
                var tempCompletes = ListPool<Action<int, UnityEngine.Object>>.Get();
                foreach (var callback in completes)
                {
                    tempCompletes.Add(callback);
                }
                completes.Clear();

                for (int i = 0; i < tempCompletes.Count; i++)
                {
                    tempCompletes[i](id, asset);
                }
                ListPool<Action<int, UnityEngine.Object>>.Release(tempCompletes);
            }
        }

        static ObjectPool<AssetItem> assetItemPool = new ObjectPool<AssetItem>(delegate (AssetItem l) { l.Clear(); });

        /// <summary>
        /// One list per priority value, indexed by (int)loadPriority, so every priority used must
        /// be below the 18 lists Initialize creates.
        /// </summary>
        static LinkedList<AssetItem>[] waitLists = null;
        static System.Type prefabType = typeof(GameObject);

        /// <summary>
        /// Maps a loaded object back to its item so ReleaseInObj can release by object instead of
        /// by id.
        /// </summary>
        static Dictionary<UnityEngine.Object, AssetItem> usingAssetDic = new Dictionary<UnityEngine.Object, AssetItem>();
        /// <summary>
        /// Live items by id; an entry leaves only in OnReleaseAssetItem, when the item is recycled.
        /// </summary>
        static Dictionary<int, AssetItem> assetItemIdDic = new Dictionary<int, AssetItem>();
        /// <summary>
        /// Bundle name to asset name to item; this lookup makes repeated loads share one item.
        /// TryRemoveAssetItem takes an item out once its references reach zero, so later loads of
        /// the same names build a fresh item with a new id.
        /// </summary>
        static Dictionary<string, Dictionary<string, AssetItem>> abAssetDic = new Dictionary<string, Dictionary<string, AssetItem>>();
        static Dictionary<System.Type, WebGLAssetPools> builtinAssetPoolsDic = new Dictionary<System.Type, WebGLAssetPools>();
        static Dictionary<System.Type, WebGLAssetPools> dynamicAssetPoolsDic = new Dictionary<System.Type, WebGLAssetPools>();
        /// <summary>
        /// Both batch lists are filled during a wait-list scan and drained after it, so callbacks
        /// and attach preloads never run while the linked list is being walked.
        /// </summary>
        static List<AssetItem> batchPreloadAttachList = new List<AssetItem>();
        static List<AssetItem> batchLoadCallbackList = new List<AssetItem>();

        /// <summary>
        /// Ids start at 1 and 0 means no item; load rejections return 0 and Release ignores it.
        /// </summary>
        static int assetItemIncId = 0;
        static bool isInitialized = false;
        /// <summary>
        /// Number of items currently registered in abAssetDic.
        /// </summary>
        public static int assetCount;
        public static void Initialize()
        {
            isInitialized = true;
            waitLists = new LinkedList<AssetItem>[18];
            for(int i = 0; i < waitLists.Length; i++)
            {
                waitLists[i] = new LinkedList<AssetItem>();
            }
        }

        /// <summary>
        /// Clears every registry and restarts ids from 1. Dynamically created pools are destroyed,
        /// while builtin pools are only forgotten and must be added again through
        /// AddBuiltinAssetPool after the next Initialize.
        /// </summary>
        public static void OnGameStop()
        {
            isInitialized = false;
            waitLists = null; //清空，加载资源报错

            usingAssetDic.Clear();
            abAssetDic.Clear();
            builtinAssetPoolsDic.Clear();
            batchPreloadAttachList.Clear();
            batchLoadCallbackList.Clear();

            assetItemIdDic.Clear();
            assetItemIncId = 0;

            assetCount = 0;

            foreach(var item in dynamicAssetPoolsDic)
            {
                item.Value.Destroy();
            }
            dynamicAssetPoolsDic.Clear();
        }
        /// <summary>
        /// Walks the wait lists from the highest index down to 0, so larger priority values are
        /// polled and called back first within a frame; only dynamically created pools get their
        /// Update here.
        /// </summary>
        public static void Update()
        {
            if (!isInitialized)
                return;
            for (int i = waitLists.Length - 1; i >= 0; i--)
            {
                UpdateLoadAsset(waitLists[i]);
            }

            foreach (var item in dynamicAssetPoolsDic)
            {
                item.Value.Update();
            }
        }

        /// <summary>
        /// Dictionary.Add throws if the type is already registered; a registered type is never
        /// given a dynamic pool.
        /// </summary>
        public static void AddBuiltinAssetPool(System.Type poolType, WebGLAssetPools pools)
        {
            builtinAssetPoolsDic.Add(poolType, pools);
        }

        /// <summary>
        /// Builtin pools win, then an existing dynamic pool. Otherwise one is made for the type
        /// with fixed settings (not GameObject, not AB-only, no logging) and kept for every later
        /// item of that type.
        /// </summary>
        static WebGLAssetPools GetAssetPoolsInType(System.Type type)
        {
            WebGLAssetPools pools;
            if (!builtinAssetPoolsDic.TryGetValue(type, out pools))
            {
                if (!dynamicAssetPoolsDic.TryGetValue(type, out pools))
                {
                    pools = new WebGLAssetPools();
                    var poolSetting = new WebGLAssetPools.Setting();
                    poolSetting.isOnlyUseInAbMode = false;
                    poolSetting.isGameObject = false;
                    poolSetting.isLog = false;
                    poolSetting.loadRequester = WebGLLoadUtility.LoadRequester.Unknown;
                    pools.Initialize(type, poolSetting);
                    dynamicAssetPoolsDic.Add(type, pools);
                }
            }

            return pools;
        }

        //通过AssetItem.id 释放缓存
        //注意当时id对应的对象要和此时的对象一致，对象被释放了，可能资源id会被当成另外一个资源，在调用此方法会出现问题
        public static bool ReleaseInObj(UnityEngine.Object asset)
        {
            if (!isInitialized)
                return false;

            if (null == asset)
            {
                return false;
            }

            AssetItem assetItem;
            // Only items that reached LoadSucc are mapped here, so anything else logs and returns
            // false without changing a count.
            if (!usingAssetDic.TryGetValue(asset, out assetItem) || assetItem.state != State.LoadSucc)
            {
                var bundleName = assetItem == null ? "none" : assetItem.bundleName;
                var assetName = assetItem == null ? "none" : assetItem.assetName;
                UnityEngine.Debug.LogErrorFormat("[AssetLoadPools] ReleaseInOb, assetItem未在使用中 {0}, {1}, {2}", bundleName, assetName, asset.name);
                return false;
            }
            Release(assetItem.id);
            return true;
        }

        //通过AssetItem.id 释放缓存
        //注意当时id对应的对象要和此时的对象一致，对象被释放了，可能资源id会被当成另外一个资源，在调用此方法会出现问题
        public static void Release(int assetItemId)
        {
            if (!isInitialized)
                return;

            // Zero is the id returned for a rejected load, so releasing it is a quiet no-op.
            if (assetItemId <= 0)
                return;

            AssetItem assetItem;
            if (!assetItemIdDic.TryGetValue(assetItemId, out assetItem))
            {
                UnityEngine.Debug.LogErrorFormat("[AssetLoadPools] Release, BigBug，找不到对应的AssetItem: {0}", assetItemId);
                return;
            }


            if (assetItemId != assetItem.id)
            {
                UnityEngine.Debug.LogErrorFormat("[GameObjects] Release, BigBug, 释放的id不一致: {0}, {1}, {2}, {3}", assetItem.bundleName, assetItem.assetName, assetItemId, assetItem.id);
                return;
            }

            // Example: two loads of one asset give refCount 2. The first Release leaves 1 and
            // returns; the second reaches 0 and takes the branch for the item's state below.
            assetItem.refCount--;

            if(assetItem.refCount < 0)
            {
                UnityEngine.Debug.LogErrorFormat("[AssetLoadPool] Release，引用计数小于0！ {0}, {1}, {2}", assetItem.bundleName, assetItem.assetName, assetItem.refCount);
                return;
            }

            if (assetItem.refCount == 0)
            {
                // A still-queued item is only marked here; UpdateLoadAsset later finds the mark,
                // unlinks the item from its wait list and recycles it.
                if (assetItem.state == State.WaitLoad ||
                assetItem.state == State.Loading)
                {
                    assetItem.state = State.LoadCancel;
                    TryRemoveAssetItem(assetItem);
                    return;
                }
                else if(assetItem.state == State.LoadSucc)
                {
                    // A finished item has already left its wait list. It is unregistered, its
                    // object unmapped, the pool's hold on the asset dropped and the item recycled
                    // right away.
                    TryRemoveAssetItem(assetItem);

                    usingAssetDic.Remove(assetItem.asset);
                    assetItem.pools.ReleaseAsset(assetItem.bundleName, assetItem.assetName);
                    OnReleaseAssetItem(assetItem);
                }
                else if (assetItem.state == State.LoadFail)
                {
                    // A failed item has no asset to give back to the pool, so it is only
                    // unregistered and recycled.
                    TryRemoveAssetItem(assetItem);
                    OnReleaseAssetItem(assetItem);
                }
                else if (assetItem.state != State.LoadCancel)
                {
                    // Preloading attach assets: the pool already holds the asset; UpdateLoadAsset recycles the item.
                    assetItem.state = State.LoadCancel;
                    TryRemoveAssetItem(assetItem);
                    assetItem.pools.ReleaseAsset(assetItem.bundleName, assetItem.assetName);
                }
            }

        }

        public static UnityEngine.Object TryGetAssetInId(int bundleNameId, int assetNameId, System.Type type)
        {
            return TryGetAsset(StringPool.IdToLuaString(bundleNameId), StringPool.IdToLuaString(assetNameId), type);
        }

        public static UnityEngine.Object TryGetAsset(string bundleName, string assetName, System.Type type)
        {
            // The reference taken here belongs to the caller, and the result is usable only if the
            // item already has its asset when LoadAsset returns.
            var assetItemId = LoadAsset(bundleName, assetName, type, null, WebGLLoadUtility.LoadPriority.LogicSync, false);
            AssetItem assetItem;
            if (!assetItemIdDic.TryGetValue(assetItemId, out assetItem) || null == assetItem.asset)
            {
                UnityEngine.Debug.LogErrorFormat("[AssetLoadPool] TryGetAsset 失败，AB包资源可能未在池中！ {0}, {1}, {2}", bundleName, assetName, type);
                // If the asset is missing, the reference is given straight back, which cancels the
                // queued load when no other caller holds it; for a rejected load the id is 0 and
                // Release ignores it.
                Release(assetItemId);
                return null;
            }
            // The reference LoadAsset added is the caller's, dropped by one Release.
            return assetItem.asset;
        }


        /// <summary>
        /// Same as LoadAssetInId, but marks the item for attach preloading once it loads.
        /// </summary>
        public static int LoadAssetAttachInId(int bundleNameId, int assetNameId, System.Type type, Action<int, UnityEngine.Object> complete, WebGLLoadUtility.LoadPriority loadPriority, bool isRetryDownloadAgain)
        {
            return InternalLoadAsset(StringPool.IdToLuaString(bundleNameId), StringPool.IdToLuaString(assetNameId), type, complete, loadPriority, isRetryDownloadAgain, true);
        }

        public static int LoadAssetInId(int bundleNameId, int assetNameId, System.Type type, Action<int, UnityEngine.Object> complete, WebGLLoadUtility.LoadPriority loadPriority, bool isRetryDownloadAgain)
        {
            return InternalLoadAsset(StringPool.IdToLuaString(bundleNameId), StringPool.IdToLuaString(assetNameId), type, complete, loadPriority, isRetryDownloadAgain);
        }

        public static int LoadAsset(string bundleName, string assetName, System.Type type, Action<int, UnityEngine.Object> complete, WebGLLoadUtility.LoadPriority loadPriority, bool isRetryDownloadAgain = false)
        {
            return InternalLoadAsset(bundleName, assetName, type, complete, loadPriority, isRetryDownloadAgain);
        }

        static int InternalLoadAsset(string bundleName, string assetName, System.Type type, Action<int, UnityEngine.Object> complete, WebGLLoadUtility.LoadPriority loadPriority, bool isRetryDownloadAgain, bool isPreloadAttach = false)
        {
            // Rejected requests still call back, with id 0 and null, and take no reference, so
            // nothing needs releasing.
            if (string.IsNullOrEmpty(bundleName) || string.IsNullOrEmpty(assetName) || !WebGLAssetBundleManifest.IsExists(bundleName))
            {
                WebGLLogs.LogError(WebGLLogType.Error_One, string.Format("[AssetLoadPools] LoadAsset失败, 资源不在manifest中 {0}, {1}", bundleName, assetName), "");

                if (complete != null)
                {
                    complete(0, null);
                }

                return 0;
            }

            AssetItem assetItem = TryGetOrCreateItem(bundleName, assetName, type, isRetryDownloadAgain);

            // The flag is only ever switched on. Once any request asks for it, a load of this
            // asset that has not finished yet waits for attach preloading before any callback
            // runs.
            if (!assetItem.isPreloadAttach && isPreloadAttach)
            {
                assetItem.isPreloadAttach = isPreloadAttach;
            }

            // The reference is counted before the state is checked, so every nonzero id returned
            // needs one Release, even when the callback already ran synchronously.
            assetItem.refCount++;

            if (assetItem.state == State.LoadSucc)
            {
                //已完成加载
                if (complete != null)
                {
                    complete(assetItem.id, assetItem.asset);
                }
                return assetItem.id;
            }
            else if (assetItem.state == State.WaitLoad || assetItem.state == State.Loading || assetItem.state == State.LoadSuccAndPreLoadingAttachAsset)
            {
                //已经在队列中加载

                TryChangeLoadPriority(assetItem, loadPriority);
                // A queued or in-flight item only gains the callback; its priority can rise, but
                // the load is not restarted.
                if (complete != null)
                {
                    assetItem.completes.Add(complete);
                }
                return assetItem.id;
            }
            else
            {
                // Reached by a new item in None or a failed one, so a fresh request on a failed
                // asset queues it again at the new priority.
                assetItem.loadPriority = loadPriority;
                if (complete != null)
                {
                    assetItem.completes.Add(complete);
                }
                
                assetItem.state = State.WaitLoad;
                waitLists[(int)loadPriority].AddLast(assetItem);

                // Priorities of 13 and above have their list polled within this call instead of
                // waiting for Update, which lets such a load finish before returning.
                if ((int)loadPriority >= 13)
                {
                    UpdateLoadAsset(waitLists[(int)loadPriority]);
                }
            }
            return assetItem.id;
        }

        /// <summary>
        /// Takes the item out of the name lookup only; the item itself stays alive until
        /// OnReleaseAssetItem.
        /// </summary>
        static void TryRemoveAssetItem(AssetItem assetItem)
        {
            Dictionary<string, AssetItem> dic;
            if (abAssetDic.TryGetValue(assetItem.bundleName, out dic))
            {
                dic.Remove(assetItem.assetName);
                assetCount -= 1;
            }
        }
        /// <summary>
        /// Only ever raises priority, and only for an item still waiting. Example: queued at 3, a
        /// request at 5 moves it to the end of list 5; a later request at 2 leaves it there.
        /// </summary>
        static void TryChangeLoadPriority(AssetItem assetItem, WebGLLoadUtility.LoadPriority newLoadPriority)
        {
            if (newLoadPriority > assetItem.loadPriority)
            {
                WebGLLoadUtility.LoadPriority oldPriority = assetItem.loadPriority;
                //在加载队列中，才修改优先级
                if (assetItem.state == State.WaitLoad && waitLists[(int)oldPriority].Contains(assetItem))
                {
                    waitLists[(int)oldPriority].Remove(assetItem);
                    assetItem.loadPriority = newLoadPriority;
                    waitLists[(int)newLoadPriority].AddLast(assetItem);
                }
            }
        }

        /// <summary>
        /// Items are keyed by bundle and asset name only. The type picks the pool just once, when
        /// the item is created, and later requests with another type share that item and pool.
        /// </summary>
        static AssetItem TryGetOrCreateItem(string bundleName, string assetName, System.Type type, bool isRetryDownloadAgain)
        {
            Dictionary<string, AssetItem> dic;
            if (!abAssetDic.TryGetValue(bundleName, out dic))
            {
                dic = new Dictionary<string, AssetItem>();
                abAssetDic.Add(bundleName, dic);
            }

            AssetItem assetItem;
            if (!dic.TryGetValue(assetName, out assetItem))
            {
                assetItem = assetItemPool.Get();

                assetItem.id = ++assetItemIncId;
                assetItem.bundleName = bundleName;
                assetItem.assetName = assetName;
                assetItem.isRetryDownloadAgain = isRetryDownloadAgain;
                assetItem.pools = GetAssetPoolsInType(type);
                assetItemIdDic.Add(assetItem.id, assetItem);

                dic.Add(assetName, assetItem);
                assetCount += 1;

            }

            return assetItem;
        }

        static void UpdateLoadAsset(LinkedList<AssetItem> waitList)
        {
            var iter = waitList.First;
            while (null != iter)
            {
                var tempIter = iter;
                // The next node is taken before the current one may be unlinked, so removal does
                // not break the walk.
                iter = iter.Next;
                AssetItem info = tempIter.Value;

                if (info.state == State.LoadCancel)
                {
                    //加载已取消
                    waitList.Remove(tempIter);
                    OnReleaseAssetItem(info);
                }
                else 
                {
                    // A failure reported by the pool for an item already in flight ends its
                    // polling.
                    if(info.state == State.Loading && info.pools.IsLoadAssetFail(info.bundleName, info.assetName))
                    {
                        info.state = State.LoadFail;
                    }

                    if (info.state == State.WaitLoad || info.state == State.Loading)
                    {
                        info.state = State.Loading;
                        // Called on every pass until the pool returns the asset; a null result
                        // keeps the item Loading for the next Update.
                        var asset = info.pools.TryGetOrLoadAsset(info.bundleName, info.assetName, info.loadPriority, info.isRetryDownloadAgain, WebGLMemory.MemoryTag.Defualt);
                        if (null != asset)
                        {
                            info.asset = asset;
                            if (info.isPreloadAttach)
                            {
                                // Attach items stay in the wait list in this state, so their
                                // callbacks wait. TryPreloadAttachAsset's callback moves them to
                                // PreLoaded, and a later pass turns that into LoadSucc.
                                info.state = State.LoadSuccAndPreLoadingAttachAsset;
                                batchPreloadAttachList.Add(info);
                            }
                            else
                            {
                                info.state = State.LoadSucc;
                            }
                        }
                    }

                    if (info.state == State.LoadSuccAndPreLoadedAttachAsset)
                    {
                        info.state = State.LoadSucc;
                    }

                    if (info.state == State.LoadSucc)
                    {
                        //加载成功
                        usingAssetDic.TryAdd(info.asset, info);
                        waitList.Remove(tempIter);
                        batchLoadCallbackList.Add(info);
                    }
                    else if (info.state == State.LoadFail)
                    {
                        //加载失败
                        WebGLLogs.LogError(WebGLLogType.Error_One, string.Format("[AssetLoadPool] UpdateLoadAsset, 加载资源失败： {0}, {1}", info.bundleName, info.assetName), "");
                        waitList.Remove(tempIter);
                        info.state = State.LoadFail;
                        // Failed items stay registered under their names and get their callbacks
                        // with a null asset; the caller still owns the reference and must Release
                        // it.
                        batchLoadCallbackList.Add(info);
                    }
                }
            }

            // Attach preloading starts only after the scan, for items that reached the preloading
            // state during it.
            while (batchPreloadAttachList.Count > 0)
            {
                AssetItem item = batchPreloadAttachList[0];
                batchPreloadAttachList.RemoveAt(0);
                TryPreloadAttachAsset(item);
            }

            // Draining from the front, rather than with foreach, keeps this correct if a callback
            // re-enters a load whose nested UpdateLoadAsset appends to or drains these shared
            // lists.
            while (batchLoadCallbackList.Count > 0)
            {
                AssetItem item = batchLoadCallbackList[0];
                batchLoadCallbackList.RemoveAt(0);
                item.LoadCallback();
            }
        }

        //释放AssetItem
        static void OnReleaseAssetItem(AssetItem assetItem)
        {
            // Removing the id first makes later Release calls with it log instead of touching the
            // recycled object.
            assetItemIdDic.Remove(assetItem.id);
            assetItemPool.Release(assetItem);
        }

        //预加载依附资源
        static void TryPreloadAttachAsset(AssetItem assetItem)
        {
            // If the item was released meanwhile, its state is LoadCancel, so the callback leaves
            // it alone and the wait-list scan recycles it; after OnGameStop the callback does
            // nothing.
            WebGLPreLoad.LoadAttachAsset(assetItem.asset as GameObject, () =>
            {
                if(!isInitialized)
                {
                    return;
                }
                //状态可能会发生变化
                if (assetItem.state == State.LoadSuccAndPreLoadingAttachAsset)
                {
                    assetItem.state = State.LoadSuccAndPreLoadedAttachAsset;

                }
            }, assetItem.loadPriority, 1);
        }

        /// <summary>
        /// Logs through the error channel with the current frame count in front.
        /// </summary>
        static void DebugLog(string info)
        {
            UnityEngine.Debug.LogErrorFormat(string.Format("【{0}】{1} ", SrpEngine.Modules.SRPTime.GetFrameCount(), info));
        }
    }
}
