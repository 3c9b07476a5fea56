/*
 * Prefetches bundle assets in the background on WebGL according to the role's level, profession
 * and sex. ReadDataInBuffer fills a static list of records from a binary table, and StartSteal
 * arms the first stage. Each Update call then runs four chained stages, each acting only while its
 * state is WaitLoad: the role's own profession and sex assets, level-1 monster bundles, UI bundles
 * up to level 3, and, except on iOS web, a throttled walk that loads one record at a time up to a
 * few levels ahead. All state is static, and Clear resets it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using SrpEngine;
using SrpEngine.Modules;


namespace SrpEngine.WebGL
{
    public class WebGLStealLoad
    {
        //加载一层后结束角色新手加载时间
        private static int xinshou0Level = 3;
        #region 核心字段

        //当前需要加载的资产位置
        public static int stealLoadIndex = 0;
        //需要达到的资产位置
        public static int targetLoadIndex = 0;
        /// <summary>
        /// Earliest frame time at which UpdateStealLoad may start its next load; zero means no
        /// wait. Each finished steal load sets it to the current frame time plus 0.03.
        /// </summary>
        private static float nextLoadTime = 0;
        /// <summary>
        /// Records parsed by ReadDataInBuffer. The stages that break on level assume the records
        /// appear in ascending level order. Set to null by Clear and again when the steal walk runs
        /// past the end.
        /// </summary>
        private static List<LoadAssetItem> assetList;

        #endregion



        #region 资产组字段

        /// <summary>
        /// When a flag is false, its stage is marked Loaded without loading anything and the chain
        /// moves on to the next stage.
        /// </summary>
        private static bool useStealLoadProfSexXinshou0;
        private static bool useStealLoadMonsterXinshou0;
        private static bool useStealLoadUIXinshou0;

        /// <summary>
        /// Each Update stage acts only while its state is WaitLoad, and finishing a stage sets the
        /// next stage to WaitLoad.
        /// </summary>
        private static LoadState profSexXinshou0LoadState;
        private static LoadState monsterXinshou0LoadState;
        private static LoadState uiXinshou0LoadState;
        /// <summary>
        /// State of the final walk: None until StartXinshou finds a start index, then alternating
        /// between WaitLoad and Loading per asset, and Loaded once the list is exhausted.
        /// </summary>
        private static LoadState steaLoadState;
        #endregion


        #region 方法


        /// <summary>
        /// Parses two Int32 counts followed by two tables of 16-byte records. Each record is two
        /// Int32 string ids, then Int16 level, type, prof and sex. Only one table becomes
        /// assetList: the first normally, the second on low memory. The bytes after both tables go
        /// to WebGLLzmaBundles.
        /// </summary>
        public static void ReadDataInBuffer(byte[] buffer, int offset, int size)
        {
            int localOffset = offset;
            //资产个数
            int assetCount = BitConverter.ToInt32(buffer, localOffset);
            localOffset += 4;
            //Profsex资产个数
            int prowsexAssetCount = BitConverter.ToInt32(buffer, localOffset);
            localOffset += 4;
            // The LZMA section starts past both tables, whichever table is read. For example,
            // offset 0 with counts 10 and 3 gives 8 + 160 + 48 = 216.
            int lzmaDataOffset = localOffset + assetCount * 16 + prowsexAssetCount * 16;

            int count = assetCount;
            // Low memory skips the first table. With the counts above, reading starts at 8 + 160 =
            // 168 and takes 3 records.
            if (WebGLMemory.memoryCapacity == WebGLMemory.MemoryCapacity.Low)
            {
                //[0-100级] 加载角色资源
                int skipCount = assetCount * 16;
                localOffset += skipCount;

                //[0-100级] 加载角色资源数量
                count = prowsexAssetCount;
            }
            //资产列表
            assetList = new List<LoadAssetItem>(count);
            int countX = 0;
            // Each record advances localOffset by exactly 16 bytes, matching the stride used to
            // compute lzmaDataOffset.
            for (int i = 0; i < count; i++)
            {
                int abNameStrId = BitConverter.ToInt32(buffer, localOffset);
                localOffset+= 4;

                int assetNameStrId = BitConverter.ToInt32(buffer, localOffset);
                localOffset += 4;

                short level = BitConverter.ToInt16(buffer, localOffset);
                localOffset += 2;

                short assetType = BitConverter.ToInt16(buffer, localOffset);
                localOffset += 2;

                short prof = BitConverter.ToInt16(buffer, localOffset);
                localOffset += 2;

                short sex = BitConverter.ToInt16(buffer, localOffset);
                localOffset += 2;

                LoadAssetItem item = new LoadAssetItem();
                item.abNameStrId = abNameStrId;
                item.assetNameStrId = assetNameStrId;
                item.level = level;
                // The raw Int16 is cast unchecked. A value with no mapping makes TryGetType return
                // null, so every stage skips that record.
                item.assetType = (AssetType)assetType;
                item.prof = prof;
                item.sex = sex;
                item.isLoaded = false;
                assetList.Add(item);

         

                if (prof >= 0 && sex >= 0)
                    countX++;
            }


            WebGLLzmaBundles.ReadUILodLzmaInfoInBuffer(buffer, lzmaDataOffset, size);

        }


        /// <summary>
        /// Resets the list, indices, throttle and all four stage states so StartSteal can begin
        /// again. The flags set by the SetIsUse methods are kept.
        /// </summary>
        public static void Clear()
        {
            assetList = null;

            stealLoadIndex = 0;
            targetLoadIndex = 0;
            nextLoadTime = 0;

            profSexXinshou0LoadState = LoadState.None;
            monsterXinshou0LoadState = LoadState.None;
            uiXinshou0LoadState = LoadState.None;

            steaLoadState = LoadState.None;
        }

        /// <summary>
        /// 角色升级时通知
        /// </summary>
        public static void OnRoleLevelChange()
        {
            // The window is widened only while the walk is active. Before StartXinshou runs, or
            // after the walk finishes, a level change has no effect here.
            if (steaLoadState == LoadState.WaitLoad || steaLoadState == LoadState.Loading)
            {
                //计算新的预加载位置
                CalcTargetLoadIndex();
            }
        }

        /// <summary>
        /// The three setters only store flags, which take effect when the matching stage next runs.
        /// </summary>
        public static void SetIsUseProfSexXinshou0Load(bool _useStealLoadProfSexXinshou0)
        {
            useStealLoadProfSexXinshou0 = _useStealLoadProfSexXinshou0;
        }
        public static void SetIsUseMonsterXinshou0Load(bool _useStealLoadMonsterXinshou0)
        {
            useStealLoadMonsterXinshou0 = _useStealLoadMonsterXinshou0;
        }
        public static void SetIsUseStealLoadUIXinshou0(bool _useStealLoadUIXinshou0)
        {
            useStealLoadUIXinshou0 = _useStealLoadUIXinshou0;
        }

        /// <summary>
        /// Stages run in chain order within one call. A stage that finishes sets the next one to
        /// WaitLoad, so several stages can complete in a single Update.
        /// </summary>
        public static void Update()
        {
            //加载已经缓存的职业，性别的新手资产
            UpdateProfSexXinshou0();

            //加载[0-1]级的怪物模型资产
            UpdateMonsterlXinShou0();

            //加载[0-3]级的UI资产
            UpdateUIXiShou0();

            //跑细分偷加载资产
            UpdateStealLoad();
        }

        public static void StartSteal()
        {
            // Without asset bundles nothing is armed, so every stage state stays None and Update
            // does nothing.
            if (!SystemInfos.GetIsAssetBundle())
            {
                return;
            }

            //偷加载:角色职业、性别新手资源
            StartProfSexXinshou0();
        }
        #endregion


        #region 支持方法
        /// <summary>
        /// 偷加载:加载已经缓存的职业，性别的新手资产
        /// </summary>
        private static void StartProfSexXinshou0()
        {
            profSexXinshou0LoadState = LoadState.WaitLoad;
        }

        /// <summary>
        /// 逐秒加载
        /// 把精灵内已经保存的职业性别的AB预先下载到本地
        /// </summary>
        private static void UpdateProfSexXinshou0()
        {
            if (profSexXinshou0LoadState != LoadState.WaitLoad)
            {
                return;
            }

            // The stage stays in WaitLoad until both profession and sex are non-negative, so this
            // check repeats on every Update until then.
            if (WebGLGameEngineEvent.roleProf < 0 || WebGLGameEngineEvent.roleSex < 0)
            {
                return;
            }

            if (!useStealLoadProfSexXinshou0)
            {
                profSexXinshou0LoadState = LoadState.Loaded;

                StartMonsterXinshou0();

                return;
            }

            int debug_index = 0;
            int roleLevel = WebGLGameEngineEvent.roleLevel;
            for (int i = 0; i < assetList.Count; i++)
            {
                // Above xinshou0Level (3), the loop breaks at once. The stage then loads nothing
                // but is still marked Loaded and hands on to the monster stage.
                if (roleLevel > xinshou0Level)
                {
                    break;
                }

                LoadAssetItem item = assetList[i];
                // Uses continue rather than break, so the whole list is scanned for profession
                // records at any level up to the role's.
                if (item.level > roleLevel)
                {
                    continue;
                }

                if (item.isLoaded)
                {
                    continue;
                }

                if (item.prof < 0 || item.sex < 0)
                {
                    continue;
                }

                // Only records for the role's exact profession and sex pass; generic records with
                // a negative prof or sex were dropped just above.
                if (item.prof != WebGLGameEngineEvent.roleProf || item.sex != WebGLGameEngineEvent.roleSex)
                {
                    continue;
                }

                Type type = TryGetType(item.assetType);
                if (null == type)
                {
                    continue;
                }

                ++debug_index;
                // LoadAssetItem is a class, so this flag is written into the shared list entry and
                // every later stage skips the record.
                item.isLoaded = true;

                string abFileName = StringPool.GetString(item.abNameStrId);
                string assetName = StringPool.GetString(item.assetNameStrId);

                // Requested at High priority with no callback, whereas the monster, UI and walk
                // stages use Steal priority.
                WebGLPreLoad.LoadAsset(abFileName, assetName, type, null, WebGLLoadUtility.LoadPriority.High, 120, true);
            }

            profSexXinshou0LoadState = LoadState.Loaded;
            StartMonsterXinshou0();
        }

        private static void StartMonsterXinshou0()
        {
            monsterXinshou0LoadState = LoadState.WaitLoad;
        }

        /// <summary>
        /// 怪物偷加载
        /// </summary>
        private static void UpdateMonsterlXinShou0()
        {
            if (monsterXinshou0LoadState != LoadState.WaitLoad)
            {
                return;
            }

            if (!useStealLoadMonsterXinshou0)
            {
                monsterXinshou0LoadState = LoadState.Loaded;
                StartUIXinshou0();
                return;
            }

            int debug_index = 0;
            int roleLevel = WebGLGameEngineEvent.roleLevel;
            int level = 1;
            for (int i = 0; i < assetList.Count; i++)
            {
                if (roleLevel > xinshou0Level)
                {
                    break;
                }

                LoadAssetItem item = assetList[i];

                if (item.isLoaded)
                {
                    continue;
                }

                //通用资产
                if (item.prof >= 0 || item.sex >= 0)
                {
                    continue;
                }

                // Relies on ascending level order: the first generic record above level 1 ends the
                // scan.
                if (item.level > level)
                {
                    break;
                }

                Type type = TryGetType(item.assetType);
                if (null == type)
                {
                    continue;
                }

                item.isLoaded = true;

                string abFileName = StringPool.GetString(item.abNameStrId);
                string assetName = StringPool.GetString(item.assetNameStrId);
                // Only bundles under actors/monster are requested, at Steal priority with a
                // timeout of 60 and no compressed cache.
                if (!abFileName.StartsWith("actors/monster"))
                {
                    continue;
                }

                ++debug_index;

                WebGLPreLoad.LoadAsset(abFileName, assetName, type, null, WebGLLoadUtility.LoadPriority.Steal, 60, false);
            }

            monsterXinshou0LoadState = LoadState.Loaded;
            StartUIXinshou0();
        }


        private static void StartUIXinshou0()
        {
            uiXinshou0LoadState = LoadState.WaitLoad;
        }
        private static void UpdateUIXiShou0()
        {
            if (uiXinshou0LoadState != LoadState.WaitLoad)
            {
                return;
            }

            if (!useStealLoadUIXinshou0)
            {
                uiXinshou0LoadState = LoadState.Loaded;
                // On iOS web the chain ends here, and the walk is not started from this path.
                if (!SystemInfos.GetIsIosWeb())
                {
                    StartXinshou();
                }
                
                return;
            }
            //加载 000xinshou 小于3级的 UI资产
            int debug_index = 0;
            int roleLevel = WebGLGameEngineEvent.roleLevel;
            int level = 3;
            for (int i = 0; i < assetList.Count; i++)
            {
                if (roleLevel > xinshou0Level)
                {
                    break;
                }

                LoadAssetItem item = assetList[i];

                if (item.isLoaded)
                {
                    continue;
                }

                //通用资产
                if (item.prof >= 0 || item.sex >= 0)
                {
                    continue;
                }

                // Same ordered scan as the monster stage, but with a level limit of 3 and the uis/
                // prefix. For example, generic records at levels 1, 2, 3, 4 stop at the level-4
                // one.
                if (item.level > level)
                {
                    break;
                }

                Type type = TryGetType(item.assetType);
                if (null == type)
                {
                    continue;
                }

                item.isLoaded = true;

                string abFileName = StringPool.GetString(item.abNameStrId);
                string assetName = StringPool.GetString(item.assetNameStrId);
                if (!abFileName.StartsWith("uis/"))
                {
                    continue;
                }

                ++debug_index;

                WebGLPreLoad.LoadAsset(abFileName, assetName, type, null, WebGLLoadUtility.LoadPriority.Steal, 300, true);
            }

            uiXinshou0LoadState = LoadState.Loaded;

            if (!SystemInfos.GetIsIosWeb())
            {
                StartXinshou();
            }

        }


        /// <summary>
        /// 开始偷加载细分资产
        /// </summary>
        private static void StartXinshou()
        {
            // Expects a non-empty list. If the role is above the last record's level, nothing
            // remains to load and steaLoadState stays None.
            int roleLevel = WebGLGameEngineEvent.roleLevel;
            {
                //超过全部资产
                if (roleLevel > assetList[assetList.Count - 1].level)
                {
                    return;
                }
            }
            // Starts at the first record whose level is at least the role's. For example, levels
            // 1, 1, 2, 5, 5, 8 with role level 3 give stealLoadIndex 3. Records before that index
            // are not visited by the walk.
            for (int i = 0; i < assetList.Count; i++)
            {
                if (assetList[i].level >= roleLevel)
                {
                    stealLoadIndex = i;
                    steaLoadState = LoadState.WaitLoad;
                    break;
                }
            }

            CalcTargetLoadIndex();
        }

        /// <summary>
        /// 偷加载细分资产
        /// </summary>
        private static void UpdateStealLoad()
        {
            // Only one walk load is in flight at a time: while its callback is pending the state
            // is Loading, and this returns.
            if (steaLoadState != LoadState.WaitLoad)
            {
                return;
            }

            // After a load completes, the next one waits until the frame time passes nextLoadTime.
            if (nextLoadTime > 0)
            {
                if (SRPTime.GetFrameTime() <= nextLoadTime)
                {
                    return;
                }
            }

            int roleLevel = WebGLGameEngineEvent.roleLevel;
            int prof = WebGLGameEngineEvent.roleProf;
            int sex = WebGLGameEngineEvent.roleSex;
            // The timeout grows with memory capacity: 60 by default (including Low), 180 for
            // Normal and 480 for High.
            int timeOut = 60;
            switch (WebGLMemory.memoryCapacity)
            {
                case WebGLMemory.MemoryCapacity.Normal:
                    timeOut = 180;
                    break;
                case WebGLMemory.MemoryCapacity.High:
                    timeOut = 480;
                    break;
            }
            // Walks forward to targetLoadIndex inclusive. Reaching the target without starting a
            // load leaves the state at WaitLoad, so the walk idles until OnRoleLevelChange moves
            // the target.
            while (stealLoadIndex <= targetLoadIndex && stealLoadIndex < assetList.Count)
            {
                LoadAssetItem item = assetList[stealLoadIndex];
                ++stealLoadIndex;

                // Up to level 3, records for every profession and sex are taken. Above level 3,
                // only generic records and those matching the role are taken.
                if (roleLevel > xinshou0Level)
                {
                    if (item.prof >= 0 && item.prof != prof)
                    {
                        continue;
                    }
                    if (item.sex >= 0 && item.sex != sex)
                    {
                        continue;
                    }
                }

                if (item.isLoaded)
                {
                    continue;
                }

                Type type = TryGetType(item.assetType);
                if (null == type)
                {
                    continue;
                }

                string abFileName = StringPool.GetString(item.abNameStrId);
                string assetName = StringPool.GetString(item.assetNameStrId);
                string targetPath;
                int targetSize;
                string targetHash;
                // Records whose bundle is not in the manifest are skipped.
                if (!WebGLAssetBundleManifest.TryGetInfo(abFileName, out targetPath, out targetSize, out targetHash))
                {
                    continue;
                }

                if (!WebGLAssetBundleManifest.IsInLzma(abFileName))
                {
                    // A generic bundle outside the LZMA set that is not downloaded yet pauses the
                    // walk. The index is stepped back, and the same record is retried on the next
                    // Update.
                    if (!WebGLLoadUtility.IsDownloaded(abFileName) && item.prof < 0 && item.sex < 0)
                    {
                        stealLoadIndex--;
                        return;
                    }
                }

                // Marked in flight before the request, so Update will not begin another load until
                // the callback runs.
                steaLoadState = LoadState.Loading;
                item.isLoaded = true;

                bool isCompressedCache = false;
                // Only GameObject assets from cg/ bundles ask for the compressed cache.
                if (item.assetType == AssetType.GameObject && abFileName.StartsWith("cg/"))
                {
                    isCompressedCache = true;
                }

                WebGLPreLoad.LoadAsset(abFileName, assetName, type, () =>
                {
                    // If Clear dropped the list while this load ran, the callback does nothing.
                    if (null == assetList) return;
                    // Once the index passes the end, the walk is finished and the list is
                    // released.
                    if (stealLoadIndex >= assetList.Count)
                    {
                        assetList = null;
                        steaLoadState = LoadState.Loaded;
                        return;
                    }
                    steaLoadState = LoadState.WaitLoad;
                    // Re-arms the walk with a delay of 0.03 past the current frame time before the
                    // next load.
                    nextLoadTime = SRPTime.GetFrameTime() + 0.03f;
                }, WebGLLoadUtility.LoadPriority.Steal, timeOut, isCompressedCache);

                // At most one load is started per Update call.
                return;
            }
        }

        #endregion

        #region 通用方法
        //只关注UI和Texture和Mesh和Prefab和AnimClip
        public enum AssetType
        {
            Unknown = 0,
            Texture = 1,
            Mesh = 2,
            GameObject = 3,
            AnimClip = 4,
            SpriteAtlas = 5,
        }

        /// <summary>
        /// Maps an asset type to its Unity type. Unknown, or any value outside the enum, gives
        /// null, which every caller treats as a skip.
        /// </summary>
        private static Type TryGetType(AssetType assetType)
        {
            Type type = null;
            if (assetType == AssetType.Texture)
            {
                type = typeof(Texture);
            }
            else if (assetType == AssetType.Mesh)
            {
                type = typeof(Mesh);
            }
            else if (assetType == AssetType.GameObject)
            {
                type = typeof(GameObject);
            }
            else if (assetType == AssetType.AnimClip)
            {
                type = typeof(AnimationClip);
            }
            else if (assetType == AssetType.SpriteAtlas)
            {
                type = typeof(UnityEngine.U2D.SpriteAtlas);
            }

            return type;
        }


        /// <summary>
        /// 计算细分偷加载停止点
        /// </summary>
        private static void CalcTargetLoadIndex()
        {
            int roleLevel = WebGLGameEngineEvent.roleLevel;

            // The look-ahead is 4 levels, cut to 1 on low memory once the role reaches level 50.
            int extraLevel = 4;
            if (WebGLMemory.memoryCapacity == WebGLMemory.MemoryCapacity.Low
                && roleLevel >= 50)
            {
                //当超过指定等级后，永远不会预加载下一级
                extraLevel = 1;
            }

            // Sets targetLoadIndex to the last index from stealLoadIndex whose level is within
            // roleLevel + extraLevel. For example, levels 5, 5, 8 from index 3 with role level 3
            // and extra 4 (limit 7) give target 4.
            for (int i = stealLoadIndex; i < assetList.Count; i++)
            {
                // If the first record already exceeds the limit, targetLoadIndex keeps its
                // previous value.
                if (assetList[i].level > roleLevel + extraLevel)
                {
                    break;
                }

                targetLoadIndex = i;
            }
        }

        #endregion


        /// <summary>
        /// One parsed record. Because it is a class, flag writes made through a local variable
        /// reach the list entry.
        /// </summary>
        private class LoadAssetItem
        {
            /// <summary>
            /// Ids are resolved to bundle and asset names through StringPool.GetString.
            /// </summary>
            public int abNameStrId;
            public int assetNameStrId;
            public int level;
            public AssetType assetType;
            /// <summary>
            /// A negative prof or sex marks a generic record that applies to any role.
            /// </summary>
            public int prof;
            public int sex;
            /// <summary>
            /// Set when a stage takes the record, so the other stages skip it.
            /// </summary>
            public bool isLoaded;
        }

        /// <summary>
        /// WaitLoad means the stage runs on the next Update, Loading means a walk load is in
        /// flight, and Loaded means the stage is done.
        /// </summary>
        private enum LoadState
        {
            None,
            WaitLoad,
            Loading,
            Loaded,
        }
    }
}
