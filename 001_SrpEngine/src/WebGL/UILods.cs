/*
 * Keeps low-detail UI textures and sprite atlases in memory for prefabs listed in a UILodsSetting,
 * downloading the compressed packages each prefab depends on. Initialize builds a bundle-to-prefab
 * lookup. TryLoadPrefabLod then requests each package not yet requested, reads the bundles inside,
 * and caches the textures and sprite atlases it finds in shared static dictionaries, adding their
 * sizes to running totals. With Steal priority the asset reading is spread over frames by Update;
 * otherwise it happens inside the download callback. Callers then query TryGetLodTexture and
 * TryGetLodSprite, and OnGameStop unloads the cached assets and resets the state.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using SrpEngine.Modules;
using UnityEngine.Events;
using UnityEngine.U2D;

namespace SrpEngine.WebGL
{
    public class UILods
    {
        /// <summary>
        /// Pooled per-bundle work items for the frame-spread asset reading; Clear is passed as the
        /// pool's callback, which empties an item's names and asset queue.
        /// </summary>
        private static ObjectPool<LoadABAssetsItem> loadABAssetsItemObjPool = new ObjectPool<LoadABAssetsItem>((l) => { l.Clear();});

        private static bool isInitialized = false;
        /// <summary>
        /// Runtime switch set from the setting and by SetIsUse; the LOD queries and
        /// TryLoadPrefabLod return early while it is false.
        /// </summary>
        private static bool isUse = false;
        public static int totalTextureCount = 0;
        /// <summary>
        /// Sum of the sizes reported by WebGLMemory.CalcAssetMemSize for each cached texture and
        /// atlas texture, compared against maxMemSizeLimit before new loads start.
        /// </summary>
        public static int totalTextureSize = 0;
        /// <summary>
        /// Byte limit derived from the megabyte setting of the current memory tier, e.g. 20 gives
        /// 20 * 1024 * 1024 = 20971520; it is only checked before a load begins, so loads already
        /// running can carry the total past it.
        /// </summary>
        private static int maxMemSizeLimit = 0;

        /// <summary>
        /// Configured prefabs grouped by bundle name, then asset name, filled by Initialize.
        /// </summary>
        private static Dictionary<string, PrefabABItem> prefabABDic = new Dictionary<string, PrefabABItem>();
        /// <summary>
        /// Per-prefab load progress, created on demand by TryLoadPrefabLod for prefabs that were
        /// asked for.
        /// </summary>
        private static Dictionary<string, PrefabLodABItem> prefabLodABDic = new Dictionary<string, PrefabLodABItem>();
        /// <summary>
        /// Textures keyed by asset name only, so equal names from different bundles share one entry
        /// and the first one loaded stays.
        /// </summary>
        private static Dictionary<string, Texture> textureDic = new Dictionary<string, Texture>();
        /// <summary>
        /// Sprite atlases keyed by the merged bundle name that TryLoadSpriteAtlas derives, which is
        /// the name TryGetLodSprite looks up.
        /// </summary>
        private static Dictionary<string, SpriteAtlasItem> spriteAtlasDic = new Dictionary<string, SpriteAtlasItem>();
        /// <summary>
        /// Package names that have been requested, added before the download finishes, so a second
        /// prefab needing the same package does not request it again.
        /// </summary>
        private static HashSet<string> loadedPackage = new HashSet<string>();
        /// <summary>
        /// Callbacks of prefabs waiting on a package another prefab requested; an entry exists only
        /// while that download is in flight and is removed when its callback runs.
        /// </summary>
        private static Dictionary<string, List<Action>> loadingPackageWaiters = new Dictionary<string, List<Action>>();
        /// <summary>
        /// Bundles whose assets Update reads a few per frame; the head item is worked on until its
        /// asset queue is empty.
        /// </summary>
        private static Queue<LoadABAssetsItem> waitLoadAbAssetsQueue = new Queue<LoadABAssetsItem>();

        /// <summary>
        /// Asset names already handled by OnCollectLoadTexture, so each name is reported at most
        /// once.
        /// </summary>
        private static HashSet<string> collectWarmedNameSet = new HashSet<string>();
        private static List<string> excludeCollectRawimagePrefixList = new List<string>();

        /// <summary>
        /// Load progress of one prefab's LOD packages; Loading lasts from the request until every
        /// awaited package callback has run.
        /// </summary>
        public enum LoadState
        {
            None,
            Loading,
            Loaded
        }
        
        private class PrefabABItem
        {
            public Dictionary<string, UILodsSetting.PrefabItem> prefabDic = new Dictionary<string, UILodsSetting.PrefabItem>();
        }


        private class PrefabLodABItem
        {
            public Dictionary<string, PrefabLodItem> prefabLodDic = new Dictionary<string, PrefabLodItem>();
        }
        
        private class PrefabLodItem
        {
            public string assetName;
            public LoadState loadState;
        }
        
        /// <summary>
        /// One bundle's pending asset names for the frame-spread path, along with the package it
        /// came from.
        /// </summary>
        private class LoadABAssetsItem
        {
            public string lzmaName;
            public string abName;

            public void Clear()
            {
                lzmaName = string.Empty;
                abName = string.Empty;
                waitLoadQueue.Clear();
            }
            public Queue<string> waitLoadQueue = new Queue<string>();
        }
        
        
        /// <summary>
        /// Atlas loaded from a bundle plus a per-name sprite cache; atlasTexture is filled from the
        /// first sprite fetched and is what gets counted in the totals and unloaded on stop.
        /// </summary>
        private class SpriteAtlasItem
        {
            public SpriteAtlas spriteAtlas;

            public Texture atlasTexture;
            //<name, sprite>
            public Dictionary<string, Sprite> spriteDic = new Dictionary<string, Sprite>();
        }
        

        /// <summary>
        /// Must run before the LOD queries and loads, since they check isInitialized. If the memory
        /// tier matches none of the three branches, maxMemSizeLimit is left unchanged. Entries are
        /// grouped by resolved bundle name, and a repeated asset name within one bundle keeps its
        /// first entry.
        /// </summary>
        public static void Initialize(UILodsSetting setting)
        {
            isInitialized = true;
            isUse = setting.isUse;
            excludeCollectRawimagePrefixList = setting.excludeCollectRawimagePrefixList;
            if (WebGLMemory.memoryCapacity == WebGLMemory.MemoryCapacity.Low)
            {
                maxMemSizeLimit = setting.lowMemSizeLimit * 1024 * 1024;
            }
            else if (WebGLMemory.memoryCapacity == WebGLMemory.MemoryCapacity.Normal)
            {
                maxMemSizeLimit = setting.normalMemSizeLimit * 1024 * 1024;
            }
            else if (WebGLMemory.memoryCapacity == WebGLMemory.MemoryCapacity.High)
            {
                maxMemSizeLimit = setting.bigMemSizeLimit * 1024 * 1024;
            }

            foreach (var item in setting.prefabs)
            {
                var bundleName = StringPool.GetString(item.abNameStrId);
                var assetName = StringPool.GetString(item.assetNameStrId);
                if (!prefabABDic.TryGetValue(bundleName, out PrefabABItem abItem))
                {
                    abItem = new PrefabABItem();
                    prefabABDic.Add(bundleName, abItem);
                }

                abItem.prefabDic.TryAdd(assetName, item);

                // Debug-only report for prefabs depending on five or more packages, listing each
                // package name.
                if (SystemInfos.GetIsDebugMode() && item.packageStrIdList.Count >= 5)
                {
                    Debug.LogErrorFormat("[UILods] {0}依赖了过多LOD包,  {1}个", assetName, item.packageStrIdList.Count);
                    for (int i = 0; i < item.packageStrIdList.Count; i++)
                    {
                        Debug.LogFormat("[UILods] {0}依赖LOD包{1}", assetName, StringPool.GetString(item.packageStrIdList[i]));
                    }
                }
            }
        }

        
        
        /// <summary>
        /// Setting isInitialized to false at the start also makes download callbacks still in
        /// flight return without touching the cleared dictionaries. Cached textures, atlas textures
        /// and atlases are unloaded through Resources.UnloadAsset, skipping null entries.
        /// </summary>
        public static void OnGameStop() 
        {
            if (!isInitialized)
                return;
            
            isInitialized = false;
            isUse = false;
            totalTextureCount = 0;
            totalTextureSize = 0;
            prefabABDic.Clear();
            prefabLodABDic.Clear();
            loadedPackage.Clear();
            loadingPackageWaiters.Clear();
            waitLoadAbAssetsQueue.Clear();
            collectWarmedNameSet.Clear();
            foreach (var kvp in textureDic)
            {
                var texture = kvp.Value;
                if (null != texture)
                {
                    Resources.UnloadAsset(texture);
                }
            }
            textureDic.Clear();
            
            foreach (var kvp in spriteAtlasDic)
            {
                var spriteAtlasItem = kvp.Value;
                if (null != spriteAtlasItem.atlasTexture)
                {
                    Resources.UnloadAsset(spriteAtlasItem.atlasTexture);
                }
                if (null != spriteAtlasItem.spriteAtlas)
                {
                    Resources.UnloadAsset(spriteAtlasItem.spriteAtlas);
                }
            }
            spriteAtlasDic.Clear();
        }

        
        
        /// <summary>
        /// Drains the frame-spread queue under a budget of 20: each asset read costs 5 and each
        /// dropped item costs 1, so at most four assets are read per frame, e.g. four reads take
        /// the budget from 20 to 0 and end the loop.
        /// </summary>
        public static void Update()
        {
            if (waitLoadAbAssetsQueue.Count > 0)
            {
                var count = 20;
                for (int i = 0; i < 20; i++)
                {
                    count -= UpdateLoadAbAssets();
                    if (waitLoadAbAssetsQueue.Count <= 0 || count <= 0)
                    {
                        break;
                    }
                }
            }
        }
        
        // -------------------------------------------------------------------------
        //                                    控制
        // ------------------------------------------------------------------------- 
        public static void SetIsUse(bool value)
        {
            isUse = value;
        }
        
        
        // -------------------------------------------------------------------------
        //                                    业务相关
        // -------------------------------------------------------------------------    
        
        ///预收集时，prefab是否有低模资源包
        public static bool IsNeedLoadPrefabLod(string bundleName, string assetName)
        {
            // True only for a configured prefab while the cached total is below the limit; it does
            // not check whether that prefab's LOD is already loaded.
            if (isInitialized && isUse && totalTextureSize < maxMemSizeLimit 
                && prefabABDic.TryGetValue(bundleName, out PrefabABItem prefabItem) && prefabItem.prefabDic.ContainsKey(assetName))
             {
               return true;
            }

            return false;
        }

        /// <summary>
        /// A prefab never passed to TryLoadPrefabLod has no entry here and reads as not complete.
        /// </summary>
        public static bool IsPrefabLodLoadComplete(string bundleName, string assetName)
        {
            if (!isInitialized || !isUse
                || !prefabLodABDic.TryGetValue(bundleName, out PrefabLodABItem prefabItem)
                || !prefabItem.prefabLodDic.TryGetValue(assetName, out PrefabLodItem prefabLodItem))
            {
                return false;
            }

            return prefabLodItem.loadState == LoadState.Loaded;
        }
        
        /// <summary>
        /// Looks up by asset name alone; textures reach this cache only through package loads.
        /// </summary>
        public static bool TryGetLodTexture(string assetName, out Texture texture)
        {
            if (!isInitialized || !isUse)
            {
                texture = null;
                return false;
            }
            
            return textureDic.TryGetValue(assetName, out texture);
        }
        
        /// <summary>
        /// Sprites are fetched from the atlas on first request and cached by name, including a null
        /// result, so a missing name is looked up in the atlas once and afterwards keeps returning
        /// false.
        /// </summary>
        public static bool TryGetLodSprite(string bundleName, string assetName, out Sprite sprite)
        {
            if (!isInitialized || !isUse || !spriteAtlasDic.TryGetValue(bundleName, out SpriteAtlasItem item))
            {
                sprite = null;
                return false;
            }
            
            if (item.spriteDic.TryGetValue(assetName, out sprite))
            {
                return null != sprite;
            }

            sprite = item.spriteAtlas.GetSprite(assetName);
            item.spriteDic.Add(assetName, sprite);
            
            //首次加载，需要统计一下图片
            if (item.atlasTexture == null && null != sprite && null != sprite.texture)
            {
                item.atlasTexture = sprite.texture;
                totalTextureCount++;
                var memSize = WebGLMemory.CalcAssetMemSize(sprite.texture);
                totalTextureSize += memSize;
                WebGLMemory.graphicMem += memSize;
            }

            return null != sprite;
        }
        
        /// <summary>
        /// Requests the packages a configured prefab needs and sets it to Loaded once every package
        /// it waits on has finished. Unconfigured prefabs, calls over the memory limit and prefabs
        /// already Loaded return without change; a call while Loading repeats the package scan,
        /// which finds its packages already requested.
        /// </summary>
        public static void TryLoadPrefabLod(string bundleName, string assetName, WebGLLoadUtility.LoadPriority loadPriority)
        {
            if (!isInitialized || !isUse || totalTextureSize >= maxMemSizeLimit)
            {
                return;
            }

            if (!prefabABDic.TryGetValue(bundleName, out PrefabABItem prefabABitem)
                || !prefabABitem.prefabDic.TryGetValue(assetName, out UILodsSetting.PrefabItem prefabItem))
            {
                return;
            }
            
            if (!prefabLodABDic.TryGetValue(bundleName, out PrefabLodABItem prefabLodABItem))
            {
                prefabLodABItem = new PrefabLodABItem();
                prefabLodABDic.Add(bundleName, prefabLodABItem);
            }
            
            if (!prefabLodABItem.prefabLodDic.TryGetValue(assetName, out PrefabLodItem prefabLodItem))
            {
                prefabLodItem = new PrefabLodItem();
                prefabLodItem.assetName = assetName;
                prefabLodABItem.prefabLodDic.Add(assetName, prefabLodItem);
            }

            if (prefabLodItem.loadState == LoadState.Loaded)
            {
                return;
            }
            prefabLodItem.loadState = LoadState.Loading;

            // These counters are captured by onPackageDone, which runs once per awaited package;
            // e.g. two new packages plus one already in flight give waitCount 3, and the third
            // completion sets Loaded.
            int loadCompleteCount = 0;
            int waitCount = 0;
            int pendingCount = 0;
            Action onPackageDone = () =>
            {
                if (++loadCompleteCount >= waitCount)
                {
                    prefabLodItem.loadState = LoadState.Loaded;
                }
            };
            var waitLoadList = ListPool<string>.Get();
            for (int i = 0; i < prefabItem.packageStrIdList.Count; i++)
            {
                var lzmaName = StringPool.GetString(prefabItem.packageStrIdList[i]);
                    
                // A package not yet requested is claimed here with an empty waiter list, so later
                // prefabs needing it queue behind this request.
                if (!loadedPackage.Contains(lzmaName))
                {
                    loadedPackage.Add(lzmaName);
                    waitLoadList.Add(lzmaName);
                    loadingPackageWaiters.Add(lzmaName, new List<Action>());
                }
                else if (loadingPackageWaiters.TryGetValue(lzmaName, out List<Action> pendingWaiters))
                {
                    // Requested and still downloading, so wait for it; a package that was
                    // requested and has already finished has no waiter entry and needs no waiting.
                    pendingWaiters.Add(onPackageDone);
                    pendingCount++;
                }
            }
            // Number of completions this prefab waits for: its own requests plus packages other
            // prefabs are fetching.
            waitCount = waitLoadList.Count + pendingCount;

            // All packages were requested earlier, maybe by another prefab; this prefab becomes
            // Loaded once those still running have finished.
            if (waitLoadList.Count <= 0)
            {
                ListPool<string>.Release(waitLoadList);
                if (pendingCount <= 0)
                {
                    prefabLodItem.loadState = LoadState.Loaded;
                }
                return;
            }

            var webUrl = WebGLUpdateUrl.GetUpdateUrl();
            
            for (int i = 0; i < waitLoadList.Count; i++)
            {
                var lzmaName = waitLoadList[i];
                // The remote file is named after the package and its md5, e.g. package ui_a with
                // md5 abc is fetched from {webUrl}/ui_a_abc.
                string md5 = WebGLLzmaBundles.GetLzmaMd5(lzmaName);
                //保存方式需要和版本管理那的规则一样
                var filePath = $"{lzmaName}_{md5}";
                    
                WebGLLoadUtility.RequestGetLzma($"{webUrl}/{filePath}", (isSucc, sharedBuffer) =>
                {
                    // Returns when the game was stopped during the download, before touching the
                    // reset dictionaries.
                    if (!isInitialized)
                    {
                            return;
                        }
                        
                        if (isSucc)
                        {
                            // With Steal priority the package is read asynchronously and its
                            // assets are queued for Update, so onPackageDone below can set Loaded
                            // before the textures are cached; other priorities read and cache
                            // everything inside this callback.
                            if (loadPriority == WebGLLoadUtility.LoadPriority.Steal)
                            {
                                //异步读
                                WebGLLzmaBundles.AsyncReadLzmaAndLoadAB(lzmaName, md5, sharedBuffer, filePath, () =>
                                {
                                    AsyncLoadLzmaAllAssets(lzmaName);
                                });
                            }
                            else
                            {
                                WebGLLzmaBundles.ReadLzmaAndLoadAB(lzmaName, md5, sharedBuffer, filePath);
                                SyncLoadLzmaAllAssets(lzmaName);
                            }
                        }

                        // Waiters run whether or not the download succeeded, so a failed package
                        // counts as finished for each prefab waiting on it and stays in
                        // loadedPackage.
                        if (loadingPackageWaiters.TryGetValue(lzmaName, out List<Action> doneWaiters))
                        {
                            loadingPackageWaiters.Remove(lzmaName);
                            foreach (var waiter in doneWaiters)
                            {
                                waiter();
                            }
                        }
                        onPackageDone();

                    }, 1, 15, false);
                }
                ListPool<string>.Release(waitLoadList);
            }

        /// <summary>
        /// Reads the whole package at once: each asset name is tried as a texture, then as a sprite
        /// atlas, and each bundle is passed to TryAssetBundleUnloadFalse after its assets are
        /// handled. Bundles missing from WebGLBundleCache are skipped.
        /// </summary>
        private static void SyncLoadLzmaAllAssets(string lzmaName)
        {
            var abNameList = WebGLLzmaBundles.GetAllABName(lzmaName);
            if (null == abNameList)
                return;

            foreach (var abName in abNameList)
            {
                var assetBundle = WebGLBundleCache.PeekAssetBundle(abName);
                if (null == assetBundle)
                    continue;

                var assetNames = assetBundle.GetAllAssetNames();
                foreach (var assetName in assetNames)
                {
                    if (TryLoadTexture(assetBundle, assetName))
                    {
                        continue;
                    }
                    
                    TryLoadSpriteAtlas(assetBundle, abName, assetName);
                }

                WebGLBundleCache.TryAssetBundleUnloadFalse(abName);
            }
        }

        /// <summary>
        /// Queues one pooled work item per non-empty bundle for Update to read later; the bundle is
        /// looked up again at read time, so one gone from the cache by then is dropped.
        /// </summary>
        private static void AsyncLoadLzmaAllAssets(string lzmaName)
        {
            var abNameList = WebGLLzmaBundles.GetAllABName(lzmaName);
            if (null == abNameList)
                return;

            foreach (var abName in abNameList)
            {
                var assetBundle = WebGLBundleCache.PeekAssetBundle(abName);
                if (null == assetBundle)
                    continue;

                var assetNames = assetBundle.GetAllAssetNames();
                if (assetNames.Length <= 0)
                    continue;

                var item = loadABAssetsItemObjPool.Get();
                item.lzmaName = lzmaName;
                item.abName = abName;
                waitLoadAbAssetsQueue.Enqueue(item);
                
                for (int i = 0; i < assetNames.Length; i++)
                {
                    item.waitLoadQueue.Enqueue(assetNames[i]);
                }
            }
        }

        /// <summary>
        /// Reads one asset from the head item and returns its cost to Update's budget: 5 for a
        /// read, 1 when the item is dropped because its bundle is gone or nothing is left. After
        /// the last asset, TryAssetBundleUnloadFalse is called for the bundle and the item goes
        /// back to the pool.
        /// </summary>
        private static int UpdateLoadAbAssets()
        {
            if (waitLoadAbAssetsQueue.Count <= 0)
            {
                return 1;
            }
            
            // Peek keeps the item at the head until all its assets are read, so one bundle is
            // finished before the next one starts.
            var item = waitLoadAbAssetsQueue.Peek();
            var lzmaName = item.lzmaName;
            var abName = item.abName;

            var assetBundle = WebGLBundleCache.PeekAssetBundle(abName);
            if (null == assetBundle || item.waitLoadQueue.Count <= 0)
            {
                waitLoadAbAssetsQueue.Dequeue();
                loadABAssetsItemObjPool.Release(item);
                return 1;
            }

            int count = 5;
            var assetName = item.waitLoadQueue.Dequeue();
            if (!TryLoadTexture(assetBundle, assetName))
            {
                TryLoadSpriteAtlas(assetBundle, abName, assetName);
            }
            
            if (item.waitLoadQueue.Count <= 0)
            {
                WebGLBundleCache.TryAssetBundleUnloadFalse(abName);
                waitLoadAbAssetsQueue.Dequeue();
                loadABAssetsItemObjPool.Release(item);
            }

            return count;
        }

        /// <summary>
        /// Returns true when the name is already cached, which also stops the caller from trying it
        /// as an atlas; false means the asset did not load as a Texture.
        /// </summary>
        private static bool TryLoadTexture(AssetBundle assetBundle, string textureName)
        {
            if (textureDic.ContainsKey(textureName))
            {
                return true;
            }
                    
            var texture = assetBundle.LoadAsset<Texture>(textureName);
            if (texture == null)
            {
                return false;
            }

            // The size is added both to this class's total and to the global graphic memory
            // figure.
            textureDic.Add(textureName, texture);
            totalTextureCount++;
            var memSize = WebGLMemory.CalcAssetMemSize(texture);
            totalTextureSize += memSize;
            WebGLMemory.graphicMem += memSize;
            return true;
        }

        /// <summary>
        /// Returns true without loading when the derived bundle already has an atlas, so only the
        /// first atlas found per bundle is kept.
        /// </summary>
        private static bool TryLoadSpriteAtlas(AssetBundle assetBundle, string abName, string textureName)
        {
            //用于收集的ab包为2个，1个是拆分了后上传的ab包uis/lods/xxx，另外一个是打包sa上传的包uis/xxx（这样方便查询aa）;在真正加载打包后的ab包，要使用合包的ab包
            abName = abName.Replace("uis/lods/", "uis/");
            
            // Keyed after the rename, e.g. uis/lods/bag is stored as uis/bag, so lookups use the
            // merged bundle name.
            if (spriteAtlasDic.ContainsKey(abName))
            {
                return true;
            }
                    
            var spriteAtlas = assetBundle.LoadAsset<SpriteAtlas>(textureName);
            if (null == spriteAtlas)
            {
                return false;
            }

            SpriteAtlasItem item = new SpriteAtlasItem();
            item.spriteAtlas = spriteAtlas;
            spriteAtlasDic.Add(abName, item);
            return true;
        }

        /// <summary>
        /// Debug check, in asset-bundle builds only, for large raw-image textures loaded outside
        /// the LOD cache; it logs the owning UI prefab and the texture's bundle.
        /// </summary>
        public static void OnCollectLoadTexture(RawImageAttach imageAttach, string bundleName, string assetName, Texture texture)
        {
            if (!SystemInfos.GetIsAssetBundle() || !SystemInfos.GetIsDebugMode())
            {
                return;
            }
            
            if (textureDic.ContainsKey(assetName))
            {
                return;
            }

            //同名的资源只做一次警告
            if (collectWarmedNameSet.Contains(assetName))
            {
                return;
            }

            // The name is recorded before the size and owner checks, so a name skipped for being
            // small or unowned is not checked again; below 512 * 1024 pixels is ignored, while
            // 1024 x 512 = 524288 sits exactly at the threshold and is still checked.
            collectWarmedNameSet.Add(assetName);
            //小图忽略
            if (null == texture || texture.width * texture.height < 512 * 1024)
            {
                return;
            }

            // The nearest UIData up the hierarchy identifies the prefab whose names go into the
            // log.
            var uiData = imageAttach.GetComponentInParent<UIData>();
            if (null == uiData)
            {
                return;
            }

            if (!GameObjects.TryGetGoAbAssetName(uiData.gameObject, out string prefabBundleName, out string prefabAssetName))
            {
                return;
            }

            //忽略某些ui上的rawimage
            for (int i = 0; i < excludeCollectRawimagePrefixList.Count; i++)
            {
                // Prefixes from the setting are matched against the texture's bundle name, not the
                // prefab's.
                if (bundleName.StartsWith(excludeCollectRawimagePrefixList[i]))
                {
                    return;
                }
            }

            Debug.LogErrorFormat("[UILod] 动态加载的LodRawimage漏收集:{0} {1} {2}", prefabBundleName, prefabAssetName, bundleName);
        }
    }
} 
