/*
 * Downloads asset bundles in the background, in list order, up to a window a few levels above the
 * role's current level. ReadDataInBuffer fills abList from a binary table. StartStealXinshou picks
 * the starting entry and sets the window end. Update issues downloads one at a time through
 * WebGLLoadUtility.StealDownload, and OnDownloadComplete schedules the next one 0.05 time units
 * later. OnRoleLevelChange moves the window end while downloads remain, and Clear resets
 * everything.
 */
using System.Collections.Generic;
using SrpEngine.Modules;
using UnityEngine;

namespace SrpEngine.WebGL
{
    public class WebGLStealDownload
    {
        struct LoadAbItem
        {
            public int nameStrId;
            public int level;
        }
        
        private static List<LoadAbItem> abList;

        public static int stealDownloadIndex = 0;
        public static int targetDownloadIndex = 0;
        public static int stealDownloadSize = 0;

        private static float nextDownloadTime = 0;
        
        enum LoadState
        {
            None,
            WaitLoad,
            Loading,
            Loaded,
        }

        private static LoadState steaLoadState;
        
        /// <summary>
        /// The table holds two int32 counts, full and light, followed by fullCount (nameStrId,
        /// level) pairs and then lightCount pairs, 8 bytes per pair. For example, with counts 3 and
        /// 1 at offset 0, Low memory jumps from byte 8 to byte 32 and reads one pair.
        /// </summary>
        public static void ReadDataInBuffer(byte[] buffer, int offset, int size)
        {
            int index = offset;
            int fullCount = System.BitConverter.ToInt32(buffer, index);
            index += 4;
            int lightCount = System.BitConverter.ToInt32(buffer, index);
            index += 4;
            int readCount = fullCount;
            if (WebGLMemory.memoryCapacity == WebGLMemory.MemoryCapacity.Low)
            {
                int strOffset = fullCount * 8;
                index += strOffset;
                readCount = lightCount;
            }
            
            abList = new List<LoadAbItem>(readCount);
            for (int i = 0; i < readCount; i++)
            {
                var nameId = System.BitConverter.ToInt32(buffer, index);
                index += 4;
                var level = System.BitConverter.ToInt32(buffer, index);
                index += 4;
                LoadAbItem item;
                item.nameStrId = nameId;
                item.level = level;
                abList.Add(item);
            }
        }

        public static void Clear()
        {
            abList = null;
            steaLoadState = LoadState.None;
            
            stealDownloadIndex = 0;
            targetDownloadIndex = 0;
            stealDownloadSize = 0;
            nextDownloadTime = 0;
        }

        /// <summary>
        /// Runs only from the None state, in asset-bundle mode, with a non-empty list. The check
        /// against the last entry's level guarantees that the loop finds an entry at or above
        /// roleLevel.
        /// </summary>
        public static void StartStealXinshou()
        {
            if (steaLoadState != LoadState.None || !SystemInfos.GetIsAssetBundle()) return;

            if (abList == null || abList.Count == 0) return;

            var roleLevel = WebGLGameEngineEvent.roleLevel;
            if (roleLevel > abList[abList.Count - 1].level)
            {
                return;
            }

            for (int i = 0; i < abList.Count; i++)
            {
                if (abList[i].level >= roleLevel)
                {
                    stealDownloadIndex = i;
                    steaLoadState = LoadState.WaitLoad;
                    break;
                }
            }

            CalcNextEndDownloadIndex();
        }
        
        public static void OnRoleLevelChange()
        {
            if (steaLoadState == LoadState.WaitLoad 
                || steaLoadState == LoadState.Loading)
            {
                CalcNextEndDownloadIndex();
            }
        }

        private static int loadNextLevelCount = 1;

        /// <summary>
        /// The time passed to StealDownload is 60, 180 or 480 by memory capacity. Entries are tried
        /// in order up to targetDownloadIndex. When StealDownload returns true, Update stops and
        /// waits for OnDownloadComplete; otherwise the state goes back to WaitLoad and the next
        /// entry is tried, as long as abList is still set.
        /// </summary>
        public static void Update()
        {
            if (steaLoadState != LoadState.WaitLoad)
                return;

            if (nextDownloadTime > 0 && SRPTime.GetFrameTime() <= nextDownloadTime)
                return;

            int unloadTime = 60;
            if (WebGLMemory.memoryCapacity == WebGLMemory.MemoryCapacity.Normal)
            {
                unloadTime = 180;
            }
            else if (WebGLMemory.memoryCapacity == WebGLMemory.MemoryCapacity.High)
            {
                unloadTime = 480;
            }

            var roleLevel = WebGLGameEngineEvent.roleLevel;
            while (null != abList && stealDownloadIndex <= targetDownloadIndex && stealDownloadIndex < abList.Count)
            {
                var abItem = abList[stealDownloadIndex];
                stealDownloadIndex += 1;
                string bundleName = StringPool.GetString(abItem.nameStrId);
                steaLoadState = LoadState.Loading;
                if (WebGLLoadUtility.StealDownload(bundleName, true, OnDownloadComplete, unloadTime))
                {
                    break;
                }
                else if (null != abList)
                {
                    steaLoadState = LoadState.WaitLoad;
                }
            }
        }

        /// <summary>
        /// Adds the manifest size of each successful bundle. Past the window end, the state becomes
        /// WaitLoad, but Update issues nothing until the window grows; after the last entry, the
        /// list is dropped and the state becomes Loaded.
        /// </summary>
        private static void OnDownloadComplete(string bundleName, bool isSucc)
        {
            if (abList == null) return;
            if (isSucc)
            {
                stealDownloadSize += WebGLAssetBundleManifest.TryGetABSize(bundleName);
            }
            
            if (stealDownloadIndex < abList.Count)
            {
                steaLoadState = LoadState.WaitLoad;
                nextDownloadTime = SRPTime.GetFrameTime() + 0.05f;
            }
            else
            {
                abList = null;
                steaLoadState = LoadState.Loaded;
            }
        }

        /// <summary>
        /// Moves targetDownloadIndex to the last entry from stealDownloadIndex whose level is at
        /// most roleLevel plus 4, or plus 1 on Low memory at level 50 or above. With roleLevel 10
        /// and levels 10, 12, 14, 15 starting at index 0, the target becomes 2; if the first entry
        /// is already past the window, the target keeps its old value.
        /// </summary>
        private static void CalcNextEndDownloadIndex()
        {
            var roleLevel = WebGLGameEngineEvent.roleLevel;
            int deltaCount = 4;
            if (WebGLMemory.memoryCapacity == WebGLMemory.MemoryCapacity.Low && roleLevel >= 50)
            {
                deltaCount = 1;
            }

            for (int i = stealDownloadIndex; i < abList.Count; i++)
            {
                if (abList[i].level > roleLevel + deltaCount)
                {
                    break;
                }

                targetDownloadIndex = i;
            }
        }
    }
}
