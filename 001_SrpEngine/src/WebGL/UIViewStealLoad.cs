/*
 * Remembers which configured UI prefabs the player opens and, in later sessions, preloads them in
 * the background one at a time, then releases them after a cache period. OnLoad marks a prefab
 * opened for the first time for saving; Update writes these to player prefs as pairs of ids into a
 * locally saved string table, and Initialize reads the list back into a load queue. After
 * StartSteal, each Update starts at most one load through AssetLoadPools, waiting for the previous
 * one to finish, and finished asset ids go to a timed release.
 */
using System.Collections.Generic;
using System.Text;
using SrpEngine.Modules;
using UnityEngine;

namespace SrpEngine.WebGL
{
    public class UIViewStealLoad
    {
        private class PrefabABItem
        {
            public Dictionary<string, PrefabItem> prefabDic = new Dictionary<string, PrefabItem>();
        }

        /// <summary>
        /// One configured prefab with its progress and, once loaded, the AssetLoadPools id used to
        /// release it.
        /// </summary>
        private class PrefabItem
        {
            public string abName;
            public string assetName;
            public int assetId;
            public LoadState loadState;
        }

        /// <summary>
        /// WaitLocalSave means opened this session and waiting to be written; WaitLoad means read
        /// from the saved list and queued; Loading and Loaded follow the background load, and
        /// OnLoad also sets Loaded to skip a queued prefab.
        /// </summary>
        public enum LoadState
        {
            None,
            WaitLocalSave,
            WaitLoad,
            Loading,
            Loaded
        }
        
        /// <summary>
        /// Cap on saved entries; the oldest ones beyond it are dropped when the list is read and
        /// written.
        /// </summary>
        private static int maxStealCount = 100;
        //本地缓存时间（缓存越长，越有可能出现重新按内存占用优先级加载的情况）
        private static int maxCacheTime = 5;
        private static bool isInitialized;
        private static bool isUseStealLoad;
        //配置的prefab
        private static Dictionary<string, PrefabABItem> prefabABDic = new Dictionary<string, PrefabABItem>();

        private const string StrStringPools = "[UIView]StringPools";
        private static string version = "v2";
        /// <summary>
        /// Local string table whose indexes are the ids in the saved list; it is saved alongside
        /// that list, and GetStringId only appends to it, so ids already saved keep pointing at the
        /// same names.
        /// </summary>
        private static List<string> stringPool = new List<string>();
        private static Dictionary<string, int> stringIdDic = new Dictionary<string, int>();
        /// <summary>
        /// Saved entries in abId|assetId form, oldest first, from which the stored list is rebuilt.
        /// </summary>
        private static Queue<string> localSavePrefabQueue = new Queue<string>();
        private static StringBuilder localSavePrefabSb = new StringBuilder();
        /// <summary>
        /// Prefabs opened since the last write.
        /// </summary>
        private static List<PrefabItem> waitWriteList = new List<PrefabItem>();
        private static float nextWriteTime = 0f;
        /// <summary>
        /// Time at which loaded prefabs are released; 0 means no release is scheduled.
        /// </summary>
        private static float nextReleaseTime = 0f;
        

        private static Queue<PrefabItem> waitStealLoadQueue = new Queue<PrefabItem>();
        private static List<PrefabItem> waitReleaseList = new List<PrefabItem>();
        
        /// <summary>
        /// Gate that keeps only one background load running, Loading from the request until its
        /// callback.
        /// </summary>
        private static UIViewStealLoad.LoadState stealLoadState = LoadState.None;
        public static int totalStealLoadCount = 0;
        public static int stealLoadedCount = 0;
        private static bool isStealLoadStart = false;
        private static float startStealLoadTime;
        /// <summary>
        /// Role level required before StartSteal enables loading.
        /// </summary>
        private static int startStealLoadRoleLevelLimit = 100;
        
        /// <summary>
        /// Only the switch is stored when stealing is off. Otherwise the order matters: the version
        /// check may wipe stored data before the table is read, the table must be loaded before the
        /// saved list whose ids index into it, and configured names are added afterwards, which
        /// appends new ids without shifting existing ones.
        /// </summary>
        public static void Initialize(UIViewStealLoadSetting setting)
        {
            isInitialized = true;
            isUseStealLoad = setting.isUseStealLoad;
            if (!isUseStealLoad)
                return;
            
            if (WebGLMemory.memoryCapacity == WebGLMemory.MemoryCapacity.Low)
            {
                maxStealCount = setting.lowMemStealCount;
                maxCacheTime = setting.lowMemCacheTime * 60;
            }
            else if (WebGLMemory.memoryCapacity == WebGLMemory.MemoryCapacity.Normal)
            {
                maxStealCount = setting.normalMemStealCount;
                maxCacheTime = setting.normalMemCacheTime * 60;
            }
            else if (WebGLMemory.memoryCapacity == WebGLMemory.MemoryCapacity.High)
            {
                maxStealCount = setting.bigMemStealCount;
                maxCacheTime = setting.bigMemCacheTime * 60;
            }
            
            ReadConfig(setting);
            TryClearLocalCache();
            ReadStringPool();
            ReadStealLoadListInLocal();
            WriteStringPool();
            Debug.LogErrorFormat("[UIViews] Initialize,  准备偷偷加载数量：{0}", waitStealLoadQueue.Count);
        }

        public static void OnGameStop()
        {
            if (!isInitialized)
                return;
            
            isInitialized = false;
            isUseStealLoad = false;
            prefabABDic.Clear();
            stringPool.Clear();
            stringIdDic.Clear();
            localSavePrefabSb.Clear();
            localSavePrefabQueue.Clear();
            waitStealLoadQueue.Clear();
            waitReleaseList.Clear();
            waitWriteList.Clear();
            stealLoadState = LoadState.None;

            isStealLoadStart = false;
        }

        /// <summary>
        /// Starts only in asset-bundle mode at role level 100 or higher; it snapshots the queue
        /// size as the total and schedules the first write one minute ahead and the first release
        /// one cache period ahead.
        /// </summary>
        public static void StartSteal()
        {
            if (!isUseStealLoad || !SystemInfos.GetIsAssetBundle() || WebGLGameEngineEvent.roleLevel < startStealLoadRoleLevelLimit)
                return;

            isStealLoadStart = true;
            totalStealLoadCount = waitStealLoadQueue.Count;
            stealLoadedCount = 0;
            var realtimeSinceStartup = SRPTime.GetFrameTime();
            startStealLoadTime = realtimeSinceStartup;
            nextWriteTime = realtimeSinceStartup + 60;
            nextReleaseTime = realtimeSinceStartup + maxCacheTime;
        }

        public static void Update()
        {
            if (!isUseStealLoad || !isStealLoadStart)
            {
                return;
            }

            var realtimeSinceStartup = SRPTime.GetFrameTime();
            //检测一分钟写一次，但是一分钟内，如果请求大于30都要写，目的是避免到时一起多的请求且数量太多导致卡顿
            if (waitWriteList.Count >= 30 || (realtimeSinceStartup >= nextWriteTime && waitWriteList.Count >= 5))
            {
                // e.g. 12 pending after the minute has passed triggers a write, 3 pending keeps
                // waiting, and 30 pending writes at once.
                nextWriteTime = realtimeSinceStartup + 60;
                WriteStealLoadListInLocal();
            }

            // nextReleaseTime is set to 0 after the release and set again when a later load
            // finishes.
            if (nextReleaseTime > 0 && realtimeSinceStartup > nextReleaseTime)
            {
                nextReleaseTime = 0;
                for (int i = 0; i < waitReleaseList.Count; i++)
                {
                    // Releases together every prefab loaded since the last release, however
                    // recently each one finished.
                    AssetLoadPools.Release(waitReleaseList[i].assetId);
                }

                waitReleaseList.Clear();
            }
            
            UpdateStealLoad();
        }

        /// <summary>
        /// Queues every configured prefab for background loading regardless of the saved list; a
        /// prefab already queued gets a second copy, which is counted without loading once the
        /// first copy has left WaitLoad.
        /// </summary>
        public static void Testing()
        {
            foreach (var pairObj in prefabABDic)
            {
                var prefabDic = pairObj.Value.prefabDic;
                var e2 = prefabDic.GetEnumerator();
                while (e2.MoveNext())
                {
                    var prefabItem = e2.Current.Value;
                    prefabItem.loadState = LoadState.WaitLoad;
                    waitStealLoadQueue.Enqueue(prefabItem);
                }
            }
        }

        /// <summary>
        /// Returns a string's index in the table, appending it when new, e.g. with 4 strings stored
        /// a new name gets id 4.
        /// </summary>
        private static int GetStringId(string str)
        {
            if (!stringIdDic.TryGetValue(str, out int id))
            {
                id = stringPool.Count;
                stringIdDic.Add(str, id);
                stringPool.Add(str);
            }

            return id;
        }

        /// <summary>
        /// Resolves configured ids through the shared StringPool into names; duplicate entries map
        /// to one PrefabItem.
        /// </summary>
        private static void ReadConfig(UIViewStealLoadSetting setting)
        {
            foreach (var item in setting.prefabs)
            {
                var bundleName = StringPool.GetString(item.abNameStrId);
                var assetName = StringPool.GetString(item.assetNameStrId);
                if (!prefabABDic.TryGetValue(bundleName, out PrefabABItem abItem))
                {
                    abItem = new PrefabABItem();
                    prefabABDic.Add(bundleName, abItem);
                }

                if (!abItem.prefabDic.TryGetValue(assetName, out PrefabItem prefabItem))
                {
                    prefabItem = new PrefabItem();
                    prefabItem.abName = bundleName;
                    prefabItem.assetName = assetName;
                    abItem.prefabDic.Add(assetName, prefabItem);
                }
            }
        }
        
        /*
         * 清理缓存策略：以前版本可能提前调用了[UIView]StringPools及[UIView]StealLoadList方法，这边做了结果不相同的清理
         */
        private static void TryClearLocalCache()
        {
            var oldVersion = SRPPlayerPrefs.GetString("[UIView]version", "");
            // Any stored version other than the current one, including none, empties both the
            // string table and the saved list, so old ids are not read against a new table.
            if (version != oldVersion)
            {
                SRPPlayerPrefs.SetString("[UIView]StringPools", "");
                SRPPlayerPrefs.SetString("[UIView]StealLoadList", "");
                SRPPlayerPrefs.SetString("[UIView]version", version);
            }
        }

        /*
         * 兼容性处理：为了性能，AddKnownStr时存StringPool，但该方法中使用策划配置表表头，因此使用后不会存储，
         * 为了兼容，这边将配置表中的prefab加StringPool
         */
        private static void ReadStringPool()
        {
            string str = SRPPlayerPrefs.GetString(StrStringPools, "");
            if (string.IsNullOrEmpty(str))
                return;

            // The table is stored comma-joined, so each name's list index is its id; a repeated
            // name keeps its first index in the lookup.
            stringPool = new List<string>(str.Split(","));
            stringIdDic.Clear();
            for (int i = 0; i < stringPool.Count; i++)
            {
                stringIdDic.TryAdd(stringPool[i], i);
            }
        }

        /// <summary>
        /// Gives each configured name an id, then saves the whole table; because OnLoad only tracks
        /// configured prefabs, every id written later already exists in this saved table.
        /// </summary>
        private static void WriteStringPool()
        {
            //兼容
            foreach (var pairObj in prefabABDic)
            {
                var prefabDic = pairObj.Value.prefabDic;
                var e2 = prefabDic.GetEnumerator();
                while (e2.MoveNext())
                {
                    var prefabItem = e2.Current.Value;
                    GetStringId(prefabItem.abName);
                    GetStringId(prefabItem.assetName);
                }
            }
            
            var str = string.Join(",", stringPool);
            SRPPlayerPrefs.SetString(StrStringPools, str);
        }

        //加载已加载的队列
        private static void ReadStealLoadListInLocal()
        {
            localSavePrefabSb.Clear();
            var savePrefabs = SRPPlayerPrefs.GetString("[UIView]StealLoadList", "");
            var strs = savePrefabs.Split(";");
            var savePrefabList = new List<string>(strs);
            // Keeps only the newest maxStealCount entries, e.g. 120 saved with a cap of 100 drops
            // the first 20.
            var removeCount = savePrefabList.Count - maxStealCount;
            if (removeCount >= 1)
            {
                savePrefabList.RemoveRange(0, removeCount);
            }

            foreach (var savePrefab in savePrefabList)
            {
                if (string.IsNullOrEmpty(savePrefab))
                    continue;

                // An entry is skipped unless it holds two ids, both inside the table, naming a
                // prefab still in the configuration.
                var ids = savePrefab.Split('|');
                if (ids.Length != 2)
                    continue;
                
                if (!int.TryParse(ids[0], out int abNameId) || !int.TryParse(ids[1], out int assetNameId))
                    continue;
                
                if (abNameId < 0 || abNameId >= stringPool.Count || assetNameId < 0 || assetNameId >= stringPool.Count)
                    continue;
                
                var abName = stringPool[abNameId];
                var assetName = stringPool[assetNameId];

                if (!prefabABDic.TryGetValue(abName, out PrefabABItem prefabABItem)
                    || !prefabABItem.prefabDic.TryGetValue(assetName, out PrefabItem prefabItem))
                {
                    continue;
                }

                prefabItem.loadState = LoadState.WaitLoad;
                waitStealLoadQueue.Enqueue(prefabItem);
                // Kept entries go back into the save queue unchanged, so the next write includes
                // them.
                localSavePrefabQueue.Enqueue(savePrefab);
            }
        }
        
        /// <summary>
        /// Appends an entry for each prefab opened since the last write, then rebuilds the saved
        /// string from the queue, dropping the oldest so at most maxStealCount remain; e.g. 105
        /// entries with a cap of 100 skip the first 5.
        /// </summary>
        private static void WriteStealLoadListInLocal()
        {
            if (waitWriteList.Count <= 0)
                return;
            
            foreach (var prefabItem in waitWriteList)
            {
                // The state is left as WaitLocalSave after writing, and OnLoad only adds a prefab
                // whose state is None, so each prefab is written once per session.
                if (prefabItem.loadState == LoadState.WaitLocalSave)
                {
                    var abNameId = GetStringId(prefabItem.abName);
                    var assetNameId = GetStringId(prefabItem.assetName);
                    localSavePrefabQueue.Enqueue($"{abNameId}|{assetNameId}");
                }
            }
            
            localSavePrefabSb.Clear();
            var removeCount = localSavePrefabQueue.Count - maxStealCount;
            {
                var total = localSavePrefabQueue.Count;
                for (int i = 0; i < total; i++)
                {
                    var savePrefab = localSavePrefabQueue.Dequeue();
                    if (i < removeCount)
                    {
                        continue;
                    }
                    
                    if (localSavePrefabSb.Length > 0)
                    {
                        localSavePrefabSb.Append(";");
                    }
                    localSavePrefabSb.Append(savePrefab);
                }
            }

            waitWriteList.Clear();
            var str = localSavePrefabSb.ToString();
            SRPPlayerPrefs.SetString("[UIView]StealLoadList", str);
        }

        /// <summary>
        /// Starts at most one load per call and none while the previous one is running. Queued
        /// prefabs no longer in WaitLoad, such as those OnLoad marked Loaded, are counted as done
        /// without loading.
        /// </summary>
        private static void UpdateStealLoad()
        {
            if (waitStealLoadQueue.Count <= 0 || stealLoadState ==  LoadState.Loading)
            {
                return;
            }

            if (startStealLoadTime == 0)
                startStealLoadTime = SRPTime.GetFrameTime();
            
            var prefabItem = waitStealLoadQueue.Dequeue();
            if (prefabItem.loadState != LoadState.WaitLoad)
            {
                stealLoadedCount++;
                return;
            }
            
            prefabItem.loadState = LoadState.Loading;
            stealLoadState = LoadState.Loading;
            AssetLoadPools.LoadAsset(prefabItem.abName, prefabItem.assetName, typeof(GameObject),
                (id, prefab) =>
                {
                    // The result is ignored after OnGameStop.
                    if (!isInitialized)
                    {
                        return;
                    }
                    
                    prefabItem.assetId = id;
                    prefabItem.loadState = LoadState.Loaded;
                    // The asset stays loaded until the scheduled release; if none is scheduled,
                    // one is set a cache period from now.
                    waitReleaseList.Add(prefabItem);
                    if (nextReleaseTime <= 0 && maxCacheTime > 0)
                        nextReleaseTime = SRPTime.GetFrameTime() + maxCacheTime;
                    // Opening the gate lets the next Update start the following load.
                    stealLoadState = LoadState.Loaded;

                    stealLoadedCount++;
                    if (waitStealLoadQueue.Count <= 0)
                    {
                        //所有偷加载完成
                        Debug.LogErrorFormat("[UIViews] UpdateStealLoad, 所有资源偷偷加载完成: 个数：{0}，耗时：{1}s", stealLoadedCount, (int)(SRPTime.GetFrameTime() - startStealLoadTime));
                    }
                }, WebGLLoadUtility.LoadPriority.Steal);
        }

        public static void OnLoad(string abName, string assetName)
        {
            // Only configured prefabs are tracked, and only after StartSteal.
            if (!isUseStealLoad || !isStealLoadStart) return;
            if (!prefabABDic.TryGetValue(abName, out PrefabABItem prefabABItem)
                || !prefabABItem.prefabDic.TryGetValue(assetName, out PrefabItem prefabItem))
            {
                return;
            }

            //避免已被加载后释放（高内存模式不释放）
            if (prefabItem.loadState == LoadState.None)
            {
                prefabItem.loadState = LoadState.WaitLocalSave;
                waitWriteList.Add(prefabItem);
            }
            //避免还没开始加载，就被直接显示，这边会直接标记为已经加载，不再main Update中加载
            else if (prefabItem.loadState == LoadState.WaitLoad)
            {
                prefabItem.loadState = LoadState.Loaded;
            }
        }
    }
}
