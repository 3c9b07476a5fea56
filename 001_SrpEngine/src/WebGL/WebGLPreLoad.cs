/*
 * Keeps assets, and the textures, meshes and animation clips listed by a prefab's attach
 * components, referenced through AssetLoadPools for a few seconds after they load, then releases
 * them. LoadAsset loads a bundle asset, while LoadAttachAsset starts from a prefab already in
 * hand. Both fill a pooled PreloadItem, gather attach entries with CalcLoadAttachAssets, request
 * them in InternalLoadAttachAsset, and call the caller's callback once every load has reported.
 * Update must run each frame: it releases WaitUnload items whose releaseTime has passed and
 * returns the items to their pools. Initialize must run before load callbacks arrive, and after
 * OnGameStop those callbacks return without touching their items.
 */
using System;
using System.Collections.Generic;
using SrpEngine.Modules;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Pool;

namespace SrpEngine.WebGL
{
    public class WebGLPreLoad
    {
        /// <summary>
        /// Items stay in Loading while any of their loads is pending and move to WaitUnload once
        /// all have reported; UpdateUnload only releases WaitUnload items.
        /// </summary>
        public enum LoadState
        {
            None,
            Loading,

            //已完成加载，但未处于释放时间
            Loaded,

            //没有被加载次数，处于等待释放状态
            WaitUnload,
        }

        /// <summary>
        /// One preload request; it owns the LoadAttachItem entries in attachAsseList, and
        /// UpdateUnload returns them to their pool together with the item.
        /// </summary>
        class PreloadItem
        {
            public string bundleName;
            public string assetName;
            public UnityEngine.Object asset;
            /// <summary>
            /// Id returned by AssetLoadPools for the main asset; it stays 0 for LoadAttachAsset
            /// items, and UpdateUnload then skips releasing the main asset.
            /// </summary>
            public int assetId;
            public WebGLLoadUtility.LoadPriority loadPriority;
            public LoadState loadState;

            public List<LoadAttachItem> attachAsseList = new List<LoadAttachItem>();
            public Action loadComplete;
            /// <summary>
            /// Added to SRPTime.GetFrameTime() when the main asset is ready to give releaseTime;
            /// for example, 5 added at frame time 12.0 gives 17.0.
            /// </summary>
            public int keepAliveTime;

            //释放时间
            public float releaseTime;
            
            /// <summary>
            /// The field is cleared before the call so the callback fires at most once, even if it
            /// starts another load on this item.
            /// </summary>
            public void OnLoadComplete()
            {
                if (null == loadComplete)
                    return;

                Action oncomplete = loadComplete;
                loadComplete = null;
                oncomplete.Invoke();
            }
            
            public void Clear()
            {
                bundleName = string.Empty;
                assetName = string.Empty;
                asset = null;
                assetId = 0;
                loadPriority = WebGLLoadUtility.LoadPriority.Steal;
                loadState = LoadState.None;
                attachAsseList.Clear();
                loadComplete = null;
                keepAliveTime = 0;
                releaseTime = 0;
            }
        }
        
        class LoadAttachItem
        {
            public string bundleName;
            public string assetName;
            public Type assetType;
            public int assetId;
            
            public void Clear()
            {
                bundleName = string.Empty;
                assetName = string.Empty;
                assetId = 0;
            }
        }

        /// <summary>
        /// Both pools are built with a lambda that calls Clear on the item it is given.
        /// </summary>
        private static ObjectPool<PreloadItem> preloadItemObjPool =
            new ObjectPool<PreloadItem>(l => { l.Clear(); });
        
        private static ObjectPool<LoadAttachItem> loadAttachItemObjPool =
            new ObjectPool<LoadAttachItem>(l => { l.Clear(); });

        /// <summary>
        /// Checked by every load callback, so a result that arrives after OnGameStop is ignored and
        /// its item is left as it is.
        /// </summary>
        private static bool isInitialized = false;
        /// <summary>
        /// Holds every item with loads in flight or assets still referenced; UpdateUnload scans it
        /// each frame.
        /// </summary>
        private static List<PreloadItem> waitUnloadList = new List<PreloadItem>();

        public static void Initialize()
        {
            isInitialized = true;
        }

        public static void OnGameStop()
        {
            isInitialized = false;
            waitUnloadList.Clear();
        }

        /// <summary>
        /// The item enters waitUnloadList at once in Loading state, so Update skips it until all of
        /// its loads have reported.
        /// </summary>
        public static void LoadAsset(string bundleName, string assetName, Type type, Action loadComplete,
            WebGLLoadUtility.LoadPriority loadPriority, int keepAliveTime = 5, bool isIncludeAttachAssets = true)
        {
            var preloadItem = preloadItemObjPool.Get();
            preloadItem.bundleName = bundleName;
            preloadItem.assetName = assetName;
            preloadItem.loadComplete = loadComplete;
            preloadItem.loadState = LoadState.Loading;
            preloadItem.loadPriority = loadPriority;
            preloadItem.keepAliveTime = keepAliveTime;
            waitUnloadList.Add(preloadItem);
            AssetLoadPools.LoadAsset(bundleName, assetName, type, (id, asset) =>
            {
                //5秒时间，已经加载完成预加载，同时已经强制卸载
                if (!isInitialized)
                {
                    return;
                }

                preloadItem.loadState = LoadState.Loaded;
                preloadItem.assetId = id;
                preloadItem.asset = asset;
                // releaseTime is counted from when the main asset arrives, not from when the
                // attach loads finish. If those loads take longer than keepAliveTime, the item is
                // released on the first Update after it reaches WaitUnload.
                preloadItem.releaseTime = SRPTime.GetFrameTime() + preloadItem.keepAliveTime;

                // With isIncludeAttachAssets false, nothing is scanned and the item goes straight
                // to WaitUnload below.
                if (isIncludeAttachAssets)
                {
                    CalcLoadAttachAssets(preloadItem);
                }

                // The list is empty when the asset is not a GameObject, when not in asset-bundle
                // mode, when there are no attach components, or when no guid id resolves to a
                // path.
                if (preloadItem.attachAsseList.Count <= 0)
                {
                    preloadItem.loadState = LoadState.WaitUnload;
                    preloadItem.OnLoadComplete();
                    return;
                }
                else
                {
                    InternalLoadAttachAsset(preloadItem);
                }
            }, loadPriority);
        }

        /// <summary>
        /// The prefab is not loaded here and assetId stays 0, so only the attach assets are
        /// referenced and later released. A null prefab completes at once without using a pool
        /// item.
        /// </summary>
        public static void LoadAttachAsset(GameObject prefab, Action loadComplete,
            WebGLLoadUtility.LoadPriority loadPriority, int keepAliveTime = 5)
        {
            if (null == prefab)
            {
                loadComplete();
                return;
            }

            var preloadItem = preloadItemObjPool.Get();
            preloadItem.asset = prefab;
            preloadItem.assetId = 0;
            preloadItem.loadComplete = loadComplete;
            preloadItem.loadState = LoadState.Loading;
            preloadItem.loadPriority = loadPriority;
            preloadItem.keepAliveTime = keepAliveTime;
            preloadItem.releaseTime = SRPTime.GetFrameTime() + preloadItem.keepAliveTime;

            CalcLoadAttachAssets(preloadItem);
            // With nothing to load, the item goes back to the pool right away and never enters
            // waitUnloadList.
            if (preloadItem.attachAsseList.Count <= 0)
            {
                preloadItemObjPool.Release(preloadItem);
                loadComplete();
                return;
            }
            InternalLoadAttachAsset(preloadItem);
            // Added after the requests are issued, but the item is still Loading until the last
            // attach callback, so Update leaves it alone.
            waitUnloadList.Add(preloadItem);
        }
        
        /// <summary>
        /// 查找Attach的eidtor组件，然后处理查找预加载的Asset。目前支持的附加Attach：Metarial,Meshp,TimeAsset
        /// </summary>
        /// <param name="preloadItem"></param>
        private static void CalcLoadAttachAssets(PreloadItem preloadItem)
        {
            var prefab = preloadItem.asset as GameObject;
            if (null == prefab)
            {
                return;
            }

            // Attach scanning runs only when SystemInfos reports asset-bundle mode.
            if (!(SystemInfos.GetIsAssetBundle()))
            {
                return;
            }

            // The one set is shared by all three scanners, so each guid id yields at most one
            // attach entry per item across materials, meshes and timeline tracks.
            var assetGuidStrIdSet = CollectionPool<HashSet<int>, int>.Get();
            TryPreloadMaterialAttach(prefab, preloadItem, assetGuidStrIdSet);
            TryPreloadMeshAttach(prefab, preloadItem, assetGuidStrIdSet);
            TryPreloadTimeAssetAttach(prefab, preloadItem, assetGuidStrIdSet);
            CollectionPool<HashSet<int>, int>.Release(assetGuidStrIdSet);
        }

        private static void TryPreloadMaterialAttach(GameObject prefab, PreloadItem preloadItem,
            HashSet<int> assetGuidStrIdSet)
        {
            var attach = prefab.GetComponent<MaterialAttach>();
            if (null == attach)
            {
                return;
            }
            
            foreach (var materialItem in attach.materials)
            {
                foreach (var propertyItem in materialItem.properties)
                {
                    // Ids already collected are skipped. An id that GuidToPath cannot resolve is
                    // skipped without entering the set.
                    if (assetGuidStrIdSet.Contains(propertyItem.assetGuidStrId))
                    {
                        //已经缓存
                        continue;
                    }

                    if (!(WebGLDatabase.GuidToPath(propertyItem.assetGuidStrId, out var bundleName, out var assetName)))
                    {
                        continue;
                    }

                    assetGuidStrIdSet.Add(propertyItem.assetGuidStrId);
                    var loadAttachItem = loadAttachItemObjPool.Get();
                    loadAttachItem.bundleName = bundleName;
                    loadAttachItem.assetName = assetName;
                    // Every material property entry is requested as a Texture.
                    loadAttachItem.assetType = typeof(Texture);
                    preloadItem.attachAsseList.Add(loadAttachItem);
                }
            }
        }

        private static void TryPreloadMeshAttach(GameObject prefab, PreloadItem preloadItem,
            HashSet<int> assetGuidStrIdSet)
        {
            var attach = prefab.GetComponent<MeshAttach>();
            if (null == attach)
            {
                return;
            }

            var meshs = attach.meshs;
            for (int i = 0; i < meshs.Length; i++)
            {
                if (assetGuidStrIdSet.Contains(meshs[i].guidStrId))
                {
                    //已经缓存
                    continue;
                }

                if (!(WebGLDatabase.GuidToPath(meshs[i].guidStrId, out var bundleName, out var assetName)))
                {
                    continue;
                }

                assetGuidStrIdSet.Add(meshs[i].guidStrId);
                var loadAttachItem = loadAttachItemObjPool.Get();
                loadAttachItem.bundleName = bundleName;
                loadAttachItem.assetName = assetName;
                loadAttachItem.assetType = typeof(Mesh);
                preloadItem.attachAsseList.Add(loadAttachItem);
            }
        }

        /// <summary>
        /// Collects the asset ids listed per timeline track; the track type decides the asset type
        /// to request.
        /// </summary>
        private static void TryPreloadTimeAssetAttach(GameObject prefab, PreloadItem preloadItem,
            HashSet<int> assetGuidStrIdSet)
        {
            var attach = prefab.GetComponent<TimelineAssetAttach>();
            if (null == attach)
            {
                return;
            }

            var tracks = attach.tracks;
            for (int i = 0; i < tracks.Length; i++)
            {
                var guidStrIds = tracks[i].assetGuidStrIds;
                for (int j = 0; j < guidStrIds.Length; j++)
                {
                    if (assetGuidStrIdSet.Contains(guidStrIds[j]))
                    {
                        //已经缓存
                        continue;
                    }

                    if (!(WebGLDatabase.GuidToPath(guidStrIds[j], out var bundleName, out var assetName)))
                    {
                        continue;
                    }

                    assetGuidStrIdSet.Add(guidStrIds[j]);
                    var loadAttachItem = loadAttachItemObjPool.Get();
                    loadAttachItem.bundleName = bundleName;
                    loadAttachItem.assetName = assetName;
                    // AnimationTrack is the only track type that maps to an asset type here.
                    switch (tracks[i].trackType)
                    {
                        case WebGLSrpTrackType.AnimationTrack:
                            loadAttachItem.assetType = typeof(AnimationClip);
                            break;
                        // An unsupported track type is logged and its item goes back to the pool
                        // without being added.
                        default:
                            Debug.LogError(
                                $"[WebGLPreload] TryPreloadTimeAssetAttach，暂不支持资源类型！{tracks[i].trackType}");
                            loadAttachItemObjPool.Release(loadAttachItem);
                            continue;
                    }

                    preloadItem.attachAsseList.Add(loadAttachItem);
                }
            }
        }

        /// <summary>
        /// Requests every attach entry at the item's priority. Each closure captures its own
        /// attachItem, because the variable is declared inside the loop, and stores that entry's
        /// id. All closures share loadedCount, so whichever callback arrives last, in any order,
        /// moves the item to WaitUnload and fires the completion. With three entries, the third
        /// callback to arrive does this.
        /// </summary>
        private static void InternalLoadAttachAsset(PreloadItem preloadItem)
        {
            var loadedCount = 0;
            // Read once before any request is issued, so the completion check compares against the
            // entry count at this moment.
            var totalCount = preloadItem.attachAsseList.Count;
            for (int i = 0; i < totalCount; i++)
            {
                var attachItem = preloadItem.attachAsseList[i];
                
                AssetLoadPools.LoadAsset(attachItem.bundleName, attachItem.assetName, attachItem.assetType,
                    (id, asset) =>
                    {
                        //5秒时间，已经加载完成预加载，同时已经强制卸载
                        if (!isInitialized)
                        {
                            return;
                        }

                        attachItem.assetId = id;
                        loadedCount += 1;
                        if (loadedCount == totalCount)
                        {
                            preloadItem.loadState = LoadState.WaitUnload;
                            preloadItem.OnLoadComplete();
                        }
                    }, preloadItem.loadPriority);
            }
        }

        public static void Update()
        {
            if (waitUnloadList.Count <= 0)
            {
                return;
            }

            UpdateUnload();
        }
        
        /// <summary>
        /// Walks backwards so that RemoveAt(i) only shifts entries that have already been visited.
        /// </summary>
        private static void UpdateUnload()
        {
            var curTime = SRPTime.GetFrameTime();
            
            //倒序循环
            for (var i = waitUnloadList.Count - 1; i >= 0; i--)
            {
                var preloadItem = waitUnloadList[i];
                if (preloadItem.loadState != LoadState.WaitUnload)
                {
                    //还未加载完成
                    continue;
                }

                if (curTime < preloadItem.releaseTime)
                {
                    //没有到释放时间
                    continue;
                }
                
                waitUnloadList.RemoveAt(i); //移除
                
                // LoadAttachAsset items have assetId 0, so only the attach assets are released for
                // them.
                if (0 < preloadItem.assetId)
                {
                    //正常卸载会走该分支
                    AssetLoadPools.Release(preloadItem.assetId);
                }
                // Each attach id goes back to AssetLoadPools and each entry to its pool before the
                // item itself is pooled.
                for (int j = 0; j < preloadItem.attachAsseList.Count; j++)
                {
                    var attachItem = preloadItem.attachAsseList[j];
                    AssetLoadPools.Release(attachItem.assetId);
                    loadAttachItemObjPool.Release(attachItem);
                }

                preloadItemObjPool.Release(preloadItem);
            }
        }

        private static void DebugLog(string info)
        {
            // Prefixes the message with the current frame count and writes it at error level.
            Debug.LogError($"【{SRPTime.GetFrameCount()}】{info} ");
        }
    }
}
