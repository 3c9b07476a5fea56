/*
 * Manages on-disk copies of downloaded asset bundles under Application.persistentDataPath, and
 * falls back to bundles listed as shipped in streaming assets. Downloads passed to TryWriteCache
 * are written either at once or through a queue that Update drains a few items per frame, and each
 * write reports back through its completion callback. TryReadCache loads a bundle from the cache
 * when the file size matches, or else from streaming assets. Initialize must run first, because it
 * sets the root folders and reads the streaming asset list; the text and byte helpers add small
 * files under the same root without overwriting existing ones.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using Unity.Collections;
using Unity.Collections.LowLevel.Unsafe;
using UnityEngine;
using UnityEngine.Networking;

namespace SrpEngine.WebGL
{
    public class WebGLLoadCache
    {
        static string cacheRootDir;
        static string streamingAssetsDir;
        static bool isUseCache;

        /// <summary>
        /// Shared copy buffer for WriteCache: created at 8 MB on first use and replaced by a larger
        /// array when a download exceeds its length.
        /// </summary>
        static byte[] writeMemBuffer;

        static Queue<WriteCacheItem> waitCacheQueue = new Queue<WriteCacheItem>();
        static HashSet<string> streamingAssetsSet = new HashSet<string>();

        /// <summary>
        /// Per-frame limits for Update: at most 10 queued writes, stopping early once 3 MB have
        /// been written.
        /// </summary>
        static int maxWritingCount = 10;
        static int maxWritingSize = 3 * 1024 * 1024;

        public static void Initialize()
        {
            isUseCache = true;
            cacheRootDir = Application.persistentDataPath;
            streamingAssetsDir = Application.streamingAssetsPath;

            ReadStreamingAssets();
        }

        /// <summary>
        /// Builds the set of shipped paths from file_list.txt, one path per line with empty lines
        /// skipped; with encrypted assets the list is read from its alias path through EncryptMgr.
        /// </summary>
        private static void ReadStreamingAssets()
        {
            string text;
            string fileName = "file_list.txt";
            if (EncryptMgr.IsEncryptAsset())
            {
                fileName = EncryptMgr.GetAliasResPath(fileName);
                string filePath = Path.Combine(Application.streamingAssetsPath, fileName);
                text = EncryptMgr.ReadEncryptFile(filePath);
            }
            else
            {
                text = StreamingAssets.ReadAllText(fileName);
            }

            var contents = text.Split('\n');
            foreach (var item in contents)
            {
                if (!string.IsNullOrEmpty(item))
                {
                    streamingAssetsSet.Add(item);
                }
            }
        }

        static bool IsInStreamingAssets(string path)
        {
            // When caching is off, no path counts as shipped.
            if (!isUseCache) return false;
            return streamingAssetsSet.Contains(path);
        }

        /// <summary>
        /// Returns an empty string when the bundle is not shipped, which TryReadCache treats as not
        /// found; encrypted bundles resolve through their alias path and the decryption agent.
        /// </summary>
        public static string GetStreamingAssetPath(string relativePath)
        {
            string ret = string.Empty;
            string assetBundlePath = Path.Combine("AssetBundle", relativePath);
            if (IsInStreamingAssets(assetBundlePath))
            {
                if (EncryptMgr.IsEncryptAsset())
                {
                    string aliasRelativePath = EncryptMgr.GetAliasResPath(assetBundlePath);
                    ret = EncryptMgr.DecryptAgentAssets(Path.Combine(Application.streamingAssetsPath, aliasRelativePath));
                }
                else
                {
                    ret = Path.Combine(Application.streamingAssetsPath, assetBundlePath);
                }
            }

            return ret;
        }

        public static bool IsUseCache()
        {
            return isUseCache;
        }

        public static void Clear()
        {
            // Queued items still hold their web requests, so these are disposed before the queue
            // is cleared. The streaming asset set is also emptied, so lookups find nothing until
            // ReadStreamingAssets runs again.
            foreach (var item in waitCacheQueue)
            {
                if (item.www != null)
                {
                    item.www.Dispose();
                }
            }
            waitCacheQueue.Clear();
            streamingAssetsSet.Clear();
        }

        /// <summary>
        /// A pending write: the target path, the request holding the downloaded data, the expected
        /// byte size, the load item and the callback that receives the result.
        /// </summary>
        public struct WriteCacheItem
        {
            public string path;
            public UnityWebRequest www;
            public Action<AssetBundle, WebGLLoadUtility.LoadResult> writeComplete;
            public int size;
            public WebGLLoadUtility.LoadItem LoadItem;
        }

        public static void Update()
        {
            if (waitCacheQueue.Count <= 0) return;
            // Example: with four queued items of 2 MB each, the first brings the total to 2 MB and
            // the second to 4 MB, which reaches the 3 MB limit, so two are written this frame and
            // two stay queued.
            int writeCount = Math.Min(waitCacheQueue.Count, maxWritingCount);
            int totalSize = 0;
            for (int i = 0; i < writeCount; i++)
            {
                var op = waitCacheQueue.Dequeue();
                WriteCache(op);
                totalSize += op.size;
                if (totalSize >= maxWritingSize)
                {
                    break;
                }
            }
        }

        static unsafe void WriteCache(WriteCacheItem writeCacheItem)
        {
            string writePath = writeCacheItem.path;

            // An existing file is only logged; the write below still replaces it through
            // File.Create.
            if (FilesUtility.IsFileExists(writePath))
            {
                Debug.LogErrorFormat("[WebGLLoadCache] WriteCache BigBugg!!! Write File Repeat {0}", writeCacheItem.path);
            }

            var downloadHandler = writeCacheItem.www.downloadHandler;
            var bytes = downloadHandler.nativeData;
            int count = bytes.Length;
            byte* p = (byte*) bytes.GetUnsafeReadOnlyPtr();
            // The downloaded native bytes are copied into a managed array because FileStream.Write
            // takes a byte array.
            if (writeMemBuffer == null)
            {
                writeMemBuffer = new byte[8 * 1024 * 1024];
            }
            if (count > writeMemBuffer.Length)
            {
                writeMemBuffer = new byte[count];
                Debug.LogErrorFormat("[WebGLLOadCache] WriteCache, file over big!!!! {0}  {1}", writePath, count);
            }
            Marshal.Copy((IntPtr)p, writeMemBuffer, 0, bytes.Length);
            try
            {
                FilesUtility.InsureDirectory(writePath);
                using (var fs = File.Create(writePath))
                {
                    fs.Write(writeMemBuffer, 0, count);
                    fs.Dispose();
                    fs.Close();
                }
            }
            catch (Exception)
            {
                // Any exception while creating the folder or the file reports ErrorFile to the
                // callback.
                OnWriteCacheFail(writeCacheItem);
                return;
            }
            // The file is checked against the expected size in bytes.
            if (FilesUtility.GetFileSize(writePath, "b") != writeCacheItem.size)
            {
                // A file whose length differs from the expected size is also reported as
                // ErrorFile.
                OnWriteCacheFail(writeCacheItem);
                return;
            }
            // The request is disposed only after the data has been written and checked, because
            // its native buffer is the source of the copy.
            writeCacheItem.www.Dispose();
            
            AssetBundle ab = null;
            // Bundles with priority P_0 are only stored, and the callback gets a null bundle with
            // Succ; other priorities get the bundle loaded from the new file.
            if (writeCacheItem.LoadItem.loadPriority != WebGLLoadUtility.LoadPriority.P_0)
            {
                ab = AssetBundle.LoadFromFile(writePath);
            }
            writeCacheItem.writeComplete(ab, WebGLLoadUtility.LoadResult.Succ);
        }

        /// <summary>
        /// Each failure path in WriteCache disposes the request and passes a null bundle with
        /// ErrorFile, so the callback runs once on every path.
        /// </summary>
        static void OnWriteCacheFail(WriteCacheItem writeCacheItem)
        {
            writeCacheItem.www.Dispose();
            writeCacheItem.writeComplete(null, WebGLLoadUtility.LoadResult.ErrorFile);
        }

        public static void TryWriteCache(string bundleName, string md5, string extension, bool isLua, int size, UnityWebRequest www, Action<AssetBundle, WebGLLoadUtility.LoadResult> writeComplete, bool isSync, WebGLLoadUtility.LoadItem loadItem)
        {
            // The downloaded byte count must equal the expected size; otherwise nothing is written
            // and the callback gets ErrorFile at once.
            int realSize = (int)www.downloadedBytes;
            if (realSize != size)
            {
                Debug.LogErrorFormat("[WebGLLoadCache] TryWriteCache 失败, 大小不一致, {0} {1} {2} {3}", bundleName, md5, realSize, size);
                www.Dispose();
                writeComplete(null, WebGLLoadUtility.LoadResult.ErrorFile);
                return;
            }
            
            WriteCacheItem op = new WriteCacheItem();
            // The md5 is appended to the bundle name, so a changed bundle gets a new file, and Lua
            // bundles go into a LuaAssetBundle subfolder. Example: bundle ui/main with md5 ab12
            // and extension .ab gives <root>/ui/main_ab12.ab.
            op.path = isLua ? $"{cacheRootDir}/LuaAssetBundle/{bundleName}_{md5}{extension}" : $"{cacheRootDir}/{bundleName}_{md5}{extension}";
            op.www = www;
            op.writeComplete = writeComplete;
            op.size = size;
            op.LoadItem = loadItem;
            // A sync write finishes, including its callback, before TryWriteCache returns;
            // otherwise the callback runs from a later Update.
            if (isSync)
            {
                WriteCache(op);
            }
            else
            {
                waitCacheQueue.Enqueue(op);
            }
        }

        /// <summary>
        /// Returns null when neither the cache nor streaming assets has the file, or when the
        /// cached file's length differs from size; a streaming asset path is loaded without the
        /// size check.
        /// </summary>
        public static AssetBundle TryReadCache(string bundleName, string md5, string extension, bool isLua, int size)
        {
            string bundleFileName = $"{bundleName}_{md5}{extension}";
            string relativePath =
                isLua ? $"LuaAssetBundle/{bundleFileName}" : bundleFileName;
            string readPath = Path.Combine(cacheRootDir, relativePath);
            
            bool isCached = true;
            if (!FilesUtility.IsFileExists(readPath))
            {
                isCached = false;
                readPath = GetStreamingAssetPath(relativePath);
                if (string.IsNullOrEmpty(readPath))
                {
                    return null;
                }
            }
            if (isCached && new FileInfo(readPath).Length != size)
            {
                return null;
            }
            var assetBundle = AssetBundle.LoadFromFile(readPath);
            return assetBundle;
        }
        
        public static void TryCacheTextToFile(string relativePath, string data) {
            if (!IsUseCache()) return;
            string writePath = Path.Combine(cacheRootDir, relativePath);
            string fileName = Path.GetFileName(writePath);
            // Skips existing files, non-rooted paths and names with invalid characters, so an
            // existing cache file is never overwritten here.
            if (File.Exists(writePath) || !Path.IsPathRooted(writePath) ||
                fileName.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0 ||
                writePath.IndexOfAny(Path.GetInvalidPathChars()) >= 0
            )
            {
                return;
            }
            try
            {
                FilesUtility.InsureDirectory(writePath);
                File.WriteAllText(writePath, data);
            }
            catch (Exception e)
            {
                // Write errors are logged and not rethrown, so the caller gets no result either
                // way.
                Debug.LogError("数据写入本地失败,path:" + writePath + "   error:" + e.ToString());
            }
        }

        public static void TryCacheBytesToFile(string relativePath, NativeArray<byte>.ReadOnly data)
        {
            if (!IsUseCache()) return;
            string writePath = Path.Combine(cacheRootDir, relativePath);
            // Existence is checked before copying the native data, so an already cached file costs
            // no allocation; the byte[] overload then repeats the full checks.
            if (File.Exists(writePath))
            {
                return;
            }

            byte[] dataBytes = new byte[data.Length];
            data.CopyTo(dataBytes);
            TryCacheBytesToFile(relativePath, dataBytes);
        }

        public static void TryCacheBytesToFile(string relativePath, byte[] data)
        {
            if (!IsUseCache()) return;
            string writePath = Path.Combine(cacheRootDir, relativePath);
            string fileName = Path.GetFileName(writePath);
            if (File.Exists(writePath) || !Path.IsPathRooted(writePath) ||
                fileName.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0 ||
                writePath.IndexOfAny(Path.GetInvalidPathChars()) >= 0
            )
            {
                return;
            }

            try
            {
                FilesUtility.InsureDirectory(writePath);
                File.WriteAllBytes(writePath, data);
            }
            catch (Exception e)
            {
                Debug.LogError("数据写入本地失败,path:" + writePath + " error:" + e.ToString());
            }
        }

        /// <summary>
        /// Returns the full path only when the file exists under the cache root, and an empty
        /// string otherwise.
        /// </summary>
        public static string TryGetCacheFilePath(string relativePath)
        {
            string readPath = string.Empty;
            string writePath = Path.Combine(cacheRootDir, relativePath);
            if (File.Exists(writePath))
            {
                readPath = writePath;
            }
            return readPath;
        }
    }
}
