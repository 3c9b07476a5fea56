/*
 * Loads asset bundles that are packed, usually brotli-compressed, into archives, and tracks memory
 * pressure for the WebGL build. ReadLzmaInfoInBuffer fills lzmaDic with each archive's md5, size
 * and bundle names, and the other lookups read it. ReadLzmaAndLoadAB and AsyncReadLzmaAndLoadAB
 * check a downloaded archive and then decompress it or take a cached decompressed copy. They
 * validate its table of contents and load each bundle through one shared buffer: the sync call
 * loads them at once, while the async call queues the work for Update to drain a few bundles per
 * tick. WebGLMemory samples memory once a second to set a pressure state, a kill percentage and an
 * unload flag, and keeps per-tag byte counters. In both classes Initialize must run before Update
 * does anything, and OnGameStop resets them.
 */
using System;
using System.IO;
using System.Collections.Generic;
using UnityEngine;
using SrpEngine.Modules;
namespace SrpEngine.WebGL
{
    /// <summary>
    /// Static loader for the bundle archives; all state lives in static fields shared by the sync
    /// and async paths.
    /// </summary>
    public class WebGLLzmaBundles
    {
        /// <summary>
        /// Gates Update, and also the completion callback built in InternalReadLzmaAndLoadAB, which
        /// returns early once OnGameStop has cleared it.
        /// </summary>
        private static bool isInitialized = false;
        public static void Initialize()
        {
            isInitialized = true;
        }

        /// <summary>
        /// Queued LoadABItems are dropped here without running their callbacks and without going
        /// back to the pool.
        /// </summary>
        public static void OnGameStop()
        {
            isInitialized = false;
            lzmaDic.Clear();
            loadABQueue.Clear();
        }

        /// <summary>
        /// Must be called every frame for async loads to make progress; it does nothing before
        /// Initialize or after OnGameStop.
        /// </summary>
        public static void Update()
        {
            if (!isInitialized)
                return;
            UpdateLoadAssetBundle();
        }

        /// <summary>
        /// Archive names used as lzmaDic keys; GetLzmaMd5 handles initResLzma as a special case.
        /// </summary>
        public static string initResLzma = "lzmas/initres_brotli";
        public static string loginBaseresLzma = "lzmas/login_baseres_brotli";
        public static string loginAttachresLzma = "lzmas/login_attachres_brotli";
        public static string gameBaseres_lzma = "lzmas/game_baseres_brotli";
        public static string gameAttachres_lzma = "lzmas/game_attachres_brotli";
        public static string xinshouscene_lzma = "lzmas/xinshouscene_brotli";
        public static string xinshou0_lzma = "lzmas/xinshou0_brotli";
        public static string xinshou1_lzma = "lzmas/xinshou1_brotli";

        /// <summary>
        /// One record from the archive table; valid starts true only when size is greater than 0,
        /// and InvalidLzmaItem clears it once the archive's bundles have loaded.
        /// </summary>
        public class LzmaItem
        {
            public string lzmaName;// lzma资源名
            public string md5; // 资源md5
            public int size; // 资源大小
            public bool valid = false; // 是否在使用

            public List<string> abNameList = new List<string>();
        }

        /// <summary>
        /// Progress of one queued async archive load: readPos is the cursor into the table of
        /// contents, and headEndPos is where the table ends and bundle data begins.
        /// </summary>
        private class LoadABItem
        {
            public string lzmaName;
            public int readPos;
            public int headEndPos;
            public byte[] decompressBytes;
            public MemoryStream decompressStream;
            public WebGLSharedBuffers.SharedBuffer abBuffer;
            public System.Action callback;

            public void Clear()
            {
                lzmaName = string.Empty;
                readPos = 0;
                headEndPos = 0;
                decompressBytes = null;
                decompressStream = null;
                abBuffer = null;
                callback = null;

            }
        }
        /// <summary>
        /// The pool is given Clear as its reset action, so a reused item carries no buffers or
        /// callback from an earlier load.
        /// </summary>
        private static ObjectPool<LoadABItem> loadABItemObjPool = new ObjectPool<LoadABItem>((LoadABItem l) => { l.Clear(); });

        /// <summary>
        /// Keyed by archive name; ReadLzmaInfoInBuffer replaces it with a new dictionary and
        /// ReadUILodLzmaInfoInBuffer adds to it.
        /// </summary>
        private static Dictionary<string, LzmaItem> lzmaDic = new Dictionary<string, LzmaItem>();
        /// <summary>
        /// FIFO of pending async loads; UpdateLoadAssetBundle only ever works on the head item.
        /// </summary>
        private static Queue<LoadABItem> loadABQueue = new Queue<LoadABItem>();


        /// <summary>
        /// 读取Lzma头格式，并储存起来
        /// </summary>
        public static void ReadLzmaInfoInBuffer(byte[] buffer, int offset, int size)
        {
            // Layout: an int32 record count (used only as the dictionary capacity), then records
            // until offset+size, each being int16 name length, name, int16 md5 length, md5, int32
            // size, int32 bundle count, and that many (int16 length, name) pairs. The loop stops
            // on the byte end, not on the count.
            int offsetRead = offset;
            int endPos = offset + size;
            // Assigning a new dictionary discards every earlier entry, including those added by
            // ReadUILodLzmaInfoInBuffer, so that method has to run after this one.
            lzmaDic = new Dictionary<string, LzmaItem>(BitConverter.ToInt32(buffer, offsetRead));
            offsetRead += 4;
            int maxSize = 0;

            while (offsetRead < endPos)
            {
                short lzmaNameLen = BitConverter.ToInt16(buffer, offsetRead);
                offsetRead += sizeof(short);
                string lzmaName = System.Text.Encoding.Default.GetString(buffer, offsetRead, lzmaNameLen);
                offsetRead += lzmaNameLen;

                short abMd5Len = BitConverter.ToInt16(buffer, offsetRead);
                offsetRead += sizeof(short);
                string md5 = System.Text.Encoding.Default.GetString(buffer, offsetRead, abMd5Len);
                offsetRead += abMd5Len;

                int lzmaSize = BitConverter.ToInt32(buffer, offsetRead);
                offsetRead += sizeof(int);

                List<string> abNameList = new List<string>();
                int abCount = BitConverter.ToInt32(buffer, offsetRead);
                offsetRead += sizeof(int);
                for (int i = 0; i < abCount; i++)
                {
                    short assetNameLen = BitConverter.ToInt16(buffer, offsetRead);
                    offsetRead += sizeof(short);
                    string abName = System.Text.Encoding.Default.GetString(buffer, offsetRead, assetNameLen);
                    offsetRead += assetNameLen;
                    abNameList.Add(abName);
                }

                LzmaItem lzmaItem = new LzmaItem();
                lzmaItem.lzmaName = lzmaName;
                lzmaItem.md5 = md5;
                lzmaItem.size = lzmaSize;
                lzmaItem.abNameList = abNameList;
                // An archive recorded with size 0 is never valid, so IsValid reports false for it
                // from the start.
                lzmaItem.valid = lzmaSize > 0;

                // Dictionary.Add throws on a repeated archive name, which aborts the rest of the
                // parse.
                lzmaDic.Add(lzmaName, lzmaItem);
                // 用于加载
                WebGLAssetBundleManifest.AddLzma(lzmaItem);
                // 目前lzma存储1个大小(不压缩的lzma存储原始大小),因此lzma的大小也就是解压后的lzma的大小
                maxSize = lzmaSize > maxSize ? lzmaSize : maxSize;
            }
            // Sizes the CompressBr shared buffer to the largest archive. For example, archive
            // sizes of 2 MB and 5 MB give a 5 MB buffer.
            WebGLSharedBuffers.SetBufferSize(WebGLSharedBuffers.BufferSizeType.CompressBr, maxSize);
        }

        /// <summary>
        /// Uses the same record layout but loops on the leading count, adds to the current
        /// dictionary, and neither registers with WebGLAssetBundleManifest nor changes any buffer
        /// size.
        /// </summary>
        public static void ReadUILodLzmaInfoInBuffer(byte[] buffer, int offset, int size)
        {
            int offsetRead = offset;
            int lzmaCount = BitConverter.ToInt32(buffer, offsetRead);
            offsetRead += sizeof(int);

            for (int i = 0; i < lzmaCount; i++)
            {
                short lzmaNameLen = BitConverter.ToInt16(buffer, offsetRead);
                offsetRead += sizeof(short);
                string lzmaName = System.Text.Encoding.Default.GetString(buffer, offsetRead, lzmaNameLen);
                offsetRead += lzmaNameLen;

                short abMd5Len = BitConverter.ToInt16(buffer, offsetRead);
                offsetRead += sizeof(short);
                string md5 = System.Text.Encoding.Default.GetString(buffer, offsetRead, abMd5Len);
                offsetRead += abMd5Len;

                int lzmaSize = BitConverter.ToInt32(buffer, offsetRead);
                offsetRead += sizeof(int);

                List<string> abNameList = new List<string>();
                int abCount = BitConverter.ToInt32(buffer, offsetRead);
                offsetRead += sizeof(int);
                for (int j = 0; j < abCount; j++)
                {
                    short assetNameLen = BitConverter.ToInt16(buffer, offsetRead);
                    offsetRead += sizeof(short);
                    string abName = System.Text.Encoding.Default.GetString(buffer, offsetRead, assetNameLen);
                    offsetRead += assetNameLen;
                    abNameList.Add(abName);
                }

                LzmaItem lzmaItem = new LzmaItem();
                lzmaItem.lzmaName = lzmaName;
                lzmaItem.md5 = md5;
                lzmaItem.size = lzmaSize;
                lzmaItem.abNameList = abNameList;
                lzmaItem.valid = lzmaSize > 0;

                // A name already added by ReadLzmaInfoInBuffer makes Add throw here.
                lzmaDic.Add(lzmaName, lzmaItem);
            }
        }

        /// <summary>
        /// initResLzma is answered with the asset version instead of a table entry; an unknown name
        /// returns an empty string.
        /// </summary>
        public static string GetLzmaMd5(string lzmaName)
        {
            if (lzmaName == initResLzma)
            {
                return WebGLUpdateUrl.GetAssetVersion();
            }
            string md5 = string.Empty; ;
            if (lzmaDic.TryGetValue(lzmaName, out LzmaItem item))
            {
                md5 = item.md5;
            }
            return md5;
        }

        /// <summary>
        /// Returns an empty string both for an unknown archive and for an archive with no bundles.
        /// </summary>
        public static string GetFirstABName(string lzmaName)
        {
            if (lzmaDic.TryGetValue(lzmaName, out LzmaItem item))
            {
                if (item.abNameList.Count > 0)
                    return item.abNameList[0];
            }
            return string.Empty;
        }

        /// <summary>
        /// Returns the stored list itself, so a caller that changes it changes the table; returns
        /// null for an unknown name.
        /// </summary>
        public static List<string> GetAllABName(string lzmaName)
        {
            if (lzmaDic.TryGetValue(lzmaName, out LzmaItem item))
            {
                return item.abNameList;
            }
            return null;
        }

        /// <summary>
        /// Called from the completion callback after an archive's bundles are loaded, so IsValid
        /// then reports false for that archive.
        /// </summary>
        public static void InvalidLzmaItem(string lzmaName)
        {
            if (lzmaDic.TryGetValue(lzmaName, out LzmaItem item))
            {
                item.valid = false;
            }
        }

        /// <summary>
        /// False for null, empty, unknown, zero-size or already-loaded archives.
        /// </summary>
        public static bool IsValid(string lzmaName)
        {
            return !string.IsNullOrEmpty(lzmaName) && lzmaDic.TryGetValue(lzmaName, out LzmaItem item) && item.valid;
        }

        /// <summary>
        /// Synchronous: every bundle is loaded and the buffers released before this returns.
        /// </summary>
        public static void ReadLzmaAndLoadAB(string lzmaName, string md5, WebGLSharedBuffers.SharedBuffer sharedBuffer, string filePath)
        {
            // 是否是同步调用
            InternalReadLzmaAndLoadAB(lzmaName, md5, sharedBuffer, filePath, false, null);
        }

        /// <summary>
        /// Asynchronous: the bundles load on later Update calls, and readCompleteCallback runs
        /// after the last one. It does not run if the header or table check fails, or if OnGameStop
        /// happens first.
        /// </summary>
        public static void AsyncReadLzmaAndLoadAB(string lzmaName, string md5, WebGLSharedBuffers.SharedBuffer sharedBuffer, string filePath, Action readCompleteCallback)
        {
            // 是否是同步调用
            InternalReadLzmaAndLoadAB(lzmaName, md5, sharedBuffer, filePath, true, readCompleteCallback);
        }

        /// <summary>
        /// Ownership: sharedBuffer is released here, or kept as the data buffer when it is stored
        /// uncompressed. The decompressed buffer and the bundle buffer are released only in the
        /// completion callback, after the last bundle has been read. On a header failure
        /// sharedBuffer is released here too.
        /// </summary>
        private static void InternalReadLzmaAndLoadAB(string lzmaName, string md5, WebGLSharedBuffers.SharedBuffer sharedBuffer, string filePath, bool isAsync, Action readCompleteCallback)
        {
            // Steps: check the archive header, pick a source for the uncompressed bytes, validate
            // the whole table of contents, then hand the bundles to LoadAssetBundles with a
            // callback that does the cleanup.
            float time1 = UnityEngine.Time.realtimeSinceStartup;
            WebGLSharedBuffers.SharedBuffer decompressBuffer = null;
            int headStart = 0;
            MemoryStream decompressStream = null;

            //// Head
            if (!MemoryStreamUtility.TryReadLzmaHeader(sharedBuffer, out int sizeInLzmaHeader, out bool useCompress, out int decompressSize)
                || sizeInLzmaHeader != sharedBuffer.Length)
            {
                // The size stored in the header must equal the downloaded length. On a mismatch
                // the download is released and nothing loads, so readCompleteCallback is not
                // invoked.
                UnityEngine.Debug.LogErrorFormat("[WebGLLzmaBundles] ReadLzmaAndLoadAB Fail, 大小不一致， {0}, {1}", sharedBuffer.Length, sizeInLzmaHeader);
                WebGLSharedBuffers.Release(sharedBuffer, WebGLSharedBuffers.DestroyType.Delay);
                return;
            }

            // 是否是缓存为解压后的格式
            bool isExistsDecompressCache = useCompress 
                && WebGLLoadUtility.iWebglLoad.IsExistLzmaDecompressInWxCache($"{lzmaName}_{md5}", out int cacheDecompressSize) 
                && cacheDecompressSize == decompressSize;
            // The cached copy is used only when the archive is compressed and the cache holds a
            // decompressed entry for name_md5 whose size equals decompressSize from the header.
            if (!isExistsDecompressCache)
            {
                if (useCompress)
                {
                    // A decompressed size larger than the pooled ABDecompressBr buffer gets its
                    // own allocation. Otherwise the pooled buffer is used, with Length trimmed to
                    // the real size.
                    if (decompressSize > WebGLSharedBuffers.GetBufferSize(WebGLSharedBuffers.BufferSizeType.ABDecompressBr))
                    {
                        decompressBuffer = WebGLSharedBuffers.Allocate(decompressSize, $"Decompress_{lzmaName}");
                    }
                    else
                    {
                        decompressBuffer = WebGLSharedBuffers.Allocate(WebGLSharedBuffers.BufferSizeType.ABDecompressBr, $"Decompress_{lzmaName}");
                        decompressBuffer.Length = decompressSize;
                    }
                    decompressStream = MemoryStreamUtility.CreateMemoryStream(decompressBuffer);
                    var compressStream = MemoryStreamUtility.CreateMemoryStream(sharedBuffer);
                    // Decompresses from just after the archive header into decompressBuffer, so
                    // the table of contents starts at offset 0.
                    var decompressLength = MemoryStreamUtility.DeCompressToFixStreamInBrotli(compressStream, decompressBuffer, MemoryStreamUtility.LzmaHeadByteSize, 0);
                    headStart = (int)0;
                    // Once the decompressed bytes exist, the compressed download is no longer
                    // needed.
                    WebGLSharedBuffers.Release(sharedBuffer, WebGLSharedBuffers.DestroyType.Delay);
                    compressStream.Dispose();
                }
                else
                {
                    // For an uncompressed archive the download itself becomes the data buffer, and
                    // the table begins right after the archive header.
                    decompressBuffer = sharedBuffer;
                    decompressStream = MemoryStreamUtility.CreateMemoryStream(decompressBuffer);
                    headStart = MemoryStreamUtility.LzmaHeadByteSize;
                }
            }
            else
            {
                // The cached copy replaces the download, so the compressed bytes are dropped
                // before the cache is read into a buffer sized as for decompression.
                WebGLSharedBuffers.Release(sharedBuffer, WebGLSharedBuffers.DestroyType.Delay);
                if (decompressSize > WebGLSharedBuffers.GetBufferSize(WebGLSharedBuffers.BufferSizeType.ABDecompressBr))
                {
                    decompressBuffer = WebGLSharedBuffers.Allocate(decompressSize, $"Decompress_{lzmaName}");
                }
                else
                {
                    decompressBuffer = WebGLSharedBuffers.Allocate(WebGLSharedBuffers.BufferSizeType.ABDecompressBr, $"Decompress_{lzmaName}");
                }
                // Length comes from the cache read, so it reflects what was actually loaded rather
                // than decompressSize.
                decompressBuffer.Length = WebGLLoadUtility.iWebglLoad.TryLoadLzmaDecompressInWxCache(filePath, decompressBuffer);
                decompressStream = MemoryStreamUtility.CreateMemoryStream(decompressBuffer);
            }

            // Data
            byte[] decompressBytes = decompressBuffer.bytes;
            // 头部字节长度
            int num = BitConverter.ToInt32(decompressBytes, headStart);
            // The table is an int32 byte length, then entries of int16 name length, name, int32
            // offset and int32 size. Offsets count from the end of the table. For example, a
            // length of 40 read at 0 gives a table ending at 44, so an entry with offset 0 and
            // size 1000 covers bytes 44 to 1043.
            headStart += sizeof(int);

            // Computed in long so that a huge length cannot wrap past the buffer size.
            bool isHeadValid = num >= 0 && (long)headStart + num <= decompressBuffer.Length;
            var enderPos = headStart + num;
            int maxABSize = 0;
            // Remembers where the table starts so the load can rewind to it after this validation
            // pass.
            var tempPos = headStart;
            // 整体头部大小
            while (isHeadValid && headStart < enderPos)
            {
                // abname长度
                short abNameLen = BitConverter.ToInt16(decompressBytes, headStart);
                headStart += sizeof(short);
                // A negative name length would move the cursor backwards, so it fails the whole
                // archive.
                if (abNameLen < 0)
                {
                    isHeadValid = false;
                    break;
                }

                // ab名
                headStart += abNameLen;

                // ab开始位置
                int abPosStart = BitConverter.ToInt32(decompressBytes, headStart);
                headStart += sizeof(int);

                // ab大小
                int abSize = BitConverter.ToInt32(decompressBytes, headStart);
                headStart += sizeof(int);
                // Each entry's data must lie entirely within the buffer, again checked in long.
                // Any bad entry fails the whole archive before a single bundle is loaded.
                if (abPosStart < 0 || abSize < 0 || (long)enderPos + abPosStart + abSize > decompressBuffer.Length)
                {
                    isHeadValid = false;
                    break;
                }
                // The largest bundle is tracked only to warn when it does not fit the shared
                // bundle buffer.
                if (abSize > maxABSize)
                {
                    maxABSize = abSize;
                }
            }

            // On failure decompressBuffer is released. In the uncompressed case this is the
            // original download.
            if (!isHeadValid)
            {
                UnityEngine.Debug.LogErrorFormat("[WebGLLzmaBundles] ReadLzmaAndLoadAB Fail, 头部数据异常， {0}", lzmaName);
                decompressStream.Dispose();
                WebGLSharedBuffers.Release(decompressBuffer, WebGLSharedBuffers.DestroyType.Delay);
                return;
            }

            // A single buffer is reused for every bundle in the archive, one at a time. It is
            // released only in the completion callback.
            var abBuffer = WebGLSharedBuffers.Allocate(WebGLSharedBuffers.BufferSizeType.AssetBundle, "LoadABInLzma");
            headStart = tempPos;
            // 接下来一个个读取ab
            if (maxABSize >= abBuffer.size)
            {
               
                // Only a warning: loading goes on, and InternalLoadAssetBundles skips any entry
                // larger than abBuffer.bytes.
                UnityEngine.Debug.LogErrorFormat("[WebGLLzmaBundles] 解压后的的AB文件过大，检查是否有问题！{0}", maxABSize);
            }
            // The callback runs once the cursor reaches the end of the table: immediately in sync
            // mode, or from UpdateLoadAssetBundle in async mode.
            LoadAssetBundles(lzmaName, headStart, enderPos, decompressBytes, decompressStream, abBuffer, isAsync, () =>
            {
                // After OnGameStop none of the cleanup below runs, and readCompleteCallback is not
                // invoked.
                if (!isInitialized)
                    return;

                if (WebGLLoginLog.isOpenLog)
                {
                    WebGLLoginLog.LogStep(string.Format("[WebGLLzmaBundles] ReadLzmaAndLoadAB complete，{0},  解压大小：{1}m => {2}m, cost: {3}s",
                    lzmaName, sharedBuffer.Length / 1024f / 1024f, decompressBuffer.Length / 1024f / 1024f, UnityEngine.Time.realtimeSinceStartup - time1));
                }

                decompressStream.Dispose();
                WebGLSharedBuffers.Release(abBuffer, WebGLSharedBuffers.DestroyType.Delay);

                // 将解压后的lzma写入本地缓存
                if (!isExistsDecompressCache&& useCompress)
                {
                    // The cache is written only for freshly decompressed data, so on a later load
                    // the cache check can skip decompression. It runs before decompressBuffer is
                    // released because the write reads from it.
                    WebGLLoadUtility.iWebglLoad.WriteDecompressLzmaBytesInWxCache(lzmaName, md5, decompressBuffer);
                }

                // 标记为失效
                WebGLLzmaBundles.InvalidLzmaItem(lzmaName);
                WebGLSharedBuffers.Release(decompressBuffer, WebGLSharedBuffers.DestroyType.Delay);
                // The caller's callback runs last, after the archive is marked invalid and every
                // buffer has been released.
                readCompleteCallback?.Invoke();
            });
        }


        /// <summary>
        /// Sync mode passes -1 as the limit, which means no cap, so every bundle loads in one call
        /// before the callback runs.
        /// </summary>
        private static void LoadAssetBundles(string lzmaName, int readPos, int headEndPos, byte[] decompressBytes, MemoryStream decompressStream, WebGLSharedBuffers.SharedBuffer abBuffer, bool isAsync, System.Action callback)
        {
            if (isAsync)
            {
                AsyncLoadAssetBundles(lzmaName, readPos, headEndPos, decompressBytes, decompressStream, abBuffer, callback);
            }
            else
            {
                InternalLoadAssetBundles(lzmaName, readPos, headEndPos, decompressBytes, decompressStream, abBuffer, -1);
                callback.Invoke();
            }
        }

        /// <summary>
        /// Only captures the cursor and the buffers; no bundle is read until the next Update.
        /// </summary>
        private static void AsyncLoadAssetBundles(string lzmaName, int readPos, int headEndPos, byte[] decompressBytes, MemoryStream decompressStream, WebGLSharedBuffers.SharedBuffer abBuffer, System.Action callback)
        {
            LoadABItem loadAbItem = loadABItemObjPool.Get();
            loadAbItem.lzmaName = lzmaName;
            loadAbItem.readPos = readPos;
            loadAbItem.headEndPos = headEndPos;
            loadAbItem.decompressBytes = decompressBytes;
            loadAbItem.decompressStream = decompressStream;
            loadAbItem.abBuffer = abBuffer;
            loadAbItem.callback = callback;
            loadABQueue.Enqueue(loadAbItem);
        }

        /// <summary>
        /// Each tick runs up to three iterations. Each iteration asks the head item for at most one
        /// new bundle, so a tick loads at most three. Bundles already in WebGLBundleCache do not
        /// count, so one iteration can pass over many cached entries.
        /// </summary>
        private static void UpdateLoadAssetBundle()
        {
            if (loadABQueue.Count <= 0)
            {
                return;
            }

            const int MAX_ONCE_LOAD_COUNT = 3;
            for (int i = 0; i < MAX_ONCE_LOAD_COUNT; ++i)
            {
                if (loadABQueue.Count <= 0)
                    break;
                var loadAbItem = loadABQueue.Peek();
                loadAbItem.readPos = InternalLoadAssetBundles(loadAbItem.lzmaName, loadAbItem.readPos, 
                    loadAbItem.headEndPos, loadAbItem.decompressBytes, loadAbItem.decompressStream, loadAbItem.abBuffer, 1);
                // A finished item is dequeued, so the next iteration moves on to the following
                // archive. The callback is copied first because the item goes back to the pool
                // before the callback runs.
                if (loadAbItem.readPos >= loadAbItem.headEndPos)
                {
                    var cb = loadAbItem.callback;
                    loadABQueue.Dequeue();
                    loadABItemObjPool.Release(loadAbItem);
                    cb();
                }
            }
        }

        /// <summary>
        /// 将lzma内的assetBundle存储到内存中
        /// </summary>
        /// <returns>返回上次加载的AB位置</returns>
        private static int InternalLoadAssetBundles(string lzmaName, int readPos, int headEndPos, byte[] decompressBytes, 
            MemoryStream decompressStream, WebGLSharedBuffers.SharedBuffer abBuffer, int maxLoadCount)
        {
            // Reads table entries from readPos and returns the cursor past the last entry it
            // handled. A maxLoadCount of 0 or below means no limit, and only newly loaded bundles
            // count toward it.
            int loadCount = 0;
            while (readPos < headEndPos)
            {
                // abname长度
                short abNameLen = BitConverter.ToInt16(decompressBytes, readPos);
                readPos += sizeof(short);

                // ab名
                string abName = System.Text.Encoding.Default.GetString(decompressBytes, readPos, abNameLen);
                readPos += abNameLen;

                // ab开始位置
                int abPosStart = BitConverter.ToInt32(decompressBytes, readPos);
                readPos += sizeof(int);

                // ab大小
                int abSize = BitConverter.ToInt32(decompressBytes, readPos);
                readPos += sizeof(int);

                // A bad entry is logged and skipped. The cursor has already moved past it, so the
                // loop moves on to the next entry.
                if (abPosStart < 0 || abSize < 0 || abSize > abBuffer.bytes.Length
                    || (long)headEndPos + abPosStart + abSize > decompressStream.Length)
                {
                    UnityEngine.Debug.LogErrorFormat("[WebGLLzmaBundles] AB数据范围异常：{0}, {1}, {2}, {3}", lzmaName, abName, abPosStart, abSize);
                    continue;
                }

                // Bundles already present in WebGLBundleCache are not reloaded.
                if (!WebGLBundleCache.IsExistsBundle(abName))
                {
                    decompressStream.Seek(headEndPos + abPosStart, SeekOrigin.Begin);
                    decompressStream.Read(abBuffer.bytes, 0, abSize);
                    // The range expression copies the first abSize bytes into a new array, so the
                    // reused abBuffer can be overwritten by the next bundle.
                    var ab = AssetBundle.LoadFromMemory(abBuffer.bytes[..abSize]);

                    WebGLBundleCache.CacheAssetBundle(abName, ab, abSize);
                    WebGLBundleCache.GetAssetBundle(abName);
                    // The bundle is cached and then scheduled for a delayed release with the given
                    // delay, with the flag isOnlyTryUnloadTrue set.
                    WebGLBundleCache.DelayReleaseAssetBundle(abName, 300, isOnlyTryUnloadTrue: true);

                    (WebGLProfiles.GetProfile(WebGLProfileType.WebGLDownloadProfile) as WebGLDownloadProfile).OnUnCompressLzma(lzmaName, abName, abSize);

                    loadCount += 1;
                    // This early exit lets the async path spread one archive across several
                    // frames.
                    if (maxLoadCount > 0 && loadCount >= maxLoadCount)
                        break;
                }
            }
            return readPos;
        }
    }

    /// <summary>
    /// Holds the memory-pressure state that other code polls through IsNeedUnloadAsset,
    /// IsNeedDestroy and curKillLessHpPercent. It is refreshed by Update at most once per second.
    /// </summary>
    public class WebGLMemory
    {
        /// <summary>
        /// The order matters: the values index the threshold and kill-percent arrays and are
        /// compared with &lt; and &gt;.
        /// </summary>
        public enum MemoryState
        {
            Safe,
            Warm,
            Dangerous,
            Crash,
        }

        /// <summary>
        /// Normal follows the unload flag as it is; the Warm and Dangerous variants also require at
        /// least that state; NotUnload always answers false.
        /// </summary>
        public enum AssetUnloadPolicy
        {
            Normal,
            UnloadInMemWarm,
            UnloadInMemDangerous,
            NotUnload,
        }

        /// <summary>
        /// Normal always destroys; the Warm and Dangerous variants destroy only at or above that
        /// state; NotDestroy never destroys.
        /// </summary>
        public enum GoDestroyPolicy
        {
            Normal,
            DestroyInMemWarm,
            DestroyInMemDangerous,
            NotDestroy,
        }

        // 资产内存标签类型
        public enum MemoryTag
        {
            Defualt,
            SceneTexture,
            SceneMesh,
            ActorTexture,
            ActorMesh,
            UIRawImage,
            UIIconSpriteAtlas,
            GpuSkinTexture,
            ASSET,
            RENDER_TEX,
            IO,
            STORGE,
            NET,
            UL,
            OTHER,
            /// <summary>
            /// MaxCount sizes the per-tag arrays. The aliases below it reuse existing values and
            /// add no slots. For example, Texture equals Defualt, so the counters ignore sizes
            /// tagged Texture.
            /// </summary>
            MaxCount,
            UI = UIIconSpriteAtlas,
            Scene = SceneTexture,
            Animtion = GpuSkinTexture,
            Material = ActorTexture,
            Texture = Defualt,
        }

        /// <summary>
        /// The aliases share values with Big and Normal, so they pick the same thresholds in
        /// Initialize.
        /// </summary>
        public enum MemoryCapacity {
            Big,
            Normal,
            Low,
            High = Big,
            Hight = Big,
            Medium = Normal,
            Medium_Android_Wx_Im = Normal,
        }

        public static MemoryState memoryState;

        private static float nextCheckMemTime = 0f;

        /// <summary>
        /// Must be set before Initialize, because Initialize reads it to pick the thresholds and
        /// per-tag warning sizes.
        /// </summary>
        public static MemoryCapacity memoryCapacity = MemoryCapacity.Low;
        // 最大可用内存
        public static long reserveMem;
        // Mono内存
        public static long monoMem;
        // 显存
        public static int graphicMem;
        // 当前内存MB
        public static int curMemMb;

        private static bool isInitialized = false;

        //0 安全, Mem0 ~ Mem1(Warm), Mem1 ~ Men2(Dangerous), Mem2 ~ Men3(Crash)
        private static int[] memThresholds;
        // 各内存状态对应丢弃比例
        private static float[] killLessHpPercents = new float[] { 0.0f, 0.0f, 0.3f, 0.8f };
        // 资产对应MemoryTag内存占用大小
        private static int[] memoryTagSizeBytes;
        // 资产对应MemoryTag触发预警大小
        private static int[] memoryTagWarmingSizeMbs;

        /// <summary>
        /// A value between 0 and 0.95, set by CalcKillPercent from the state and from how far
        /// memory lies past the state's threshold.
        /// </summary>
        public static float curKillLessHpPercent = 0f;
        private static bool isNeedUnloadAsset = false;
        private static float unloadEndTime = 0f;
        private static float nextUnloadAllUnUseTime = 0f;
        private static float unloadAllUnUseTimes = 0f;
        
        /// <summary>
        /// Picks four thresholds in MB, indexed by MemoryState, and per-tag warning sizes in MB for
        /// the current capacity. SetMemoryThreshold can replace the thresholds afterwards.
        /// </summary>
        public static void Initialize()
        {
            isInitialized = true;
            // 内存阈值
            if (memoryCapacity == MemoryCapacity.Low)
            {
                memThresholds = new int[] { 0, 240, 300, 350 };
            }
            else if (memoryCapacity == MemoryCapacity.Normal)
            {
                memThresholds = new int[] { 0, 300, 360, 450 };
            }
            else if (memoryCapacity == MemoryCapacity.Big)
            {
                memThresholds = new int[] { 0, 600, 800, 1200 };
            }
     
            // The arrays are allocated again on every Initialize, so the per-tag byte counters
            // restart at zero.
            memoryTagSizeBytes = new int[(int)MemoryTag.MaxCount];

            memoryTagWarmingSizeMbs = new int[(int)MemoryTag.MaxCount];
            // The 999 MB value for Defualt is not consulted, since IsMemoryTagWarming returns
            // false for that tag.
            memoryTagWarmingSizeMbs[(int)MemoryTag.Defualt] = 999;

            if (memoryCapacity == MemoryCapacity.Low)
            {
                memoryTagWarmingSizeMbs[(int)MemoryTag.SceneTexture] = 15;
                memoryTagWarmingSizeMbs[(int)MemoryTag.SceneMesh] = 20;
                memoryTagWarmingSizeMbs[(int)MemoryTag.ActorTexture] = 10;
                memoryTagWarmingSizeMbs[(int)MemoryTag.ActorMesh] = 10;
                memoryTagWarmingSizeMbs[(int)MemoryTag.UIRawImage] = 10;
                memoryTagWarmingSizeMbs[(int)MemoryTag.UIIconSpriteAtlas] = 25;
                memoryTagWarmingSizeMbs[(int)MemoryTag.GpuSkinTexture] = 10;
            }
            if (memoryCapacity == MemoryCapacity.Normal)
            {
                memoryTagWarmingSizeMbs[(int)MemoryTag.SceneTexture] = 30;
                memoryTagWarmingSizeMbs[(int)MemoryTag.SceneMesh] = 40;
                memoryTagWarmingSizeMbs[(int)MemoryTag.ActorTexture] = 30;
                memoryTagWarmingSizeMbs[(int)MemoryTag.ActorMesh] = 30;
                memoryTagWarmingSizeMbs[(int)MemoryTag.UIRawImage] = 50;
                memoryTagWarmingSizeMbs[(int)MemoryTag.UIIconSpriteAtlas] = 60;
                memoryTagWarmingSizeMbs[(int)MemoryTag.GpuSkinTexture] = 20;
            }

            if (memoryCapacity == MemoryCapacity.Big)
            {
                memoryTagWarmingSizeMbs[(int)MemoryTag.SceneTexture] = 60;
                memoryTagWarmingSizeMbs[(int)MemoryTag.SceneMesh] = 80;
                memoryTagWarmingSizeMbs[(int)MemoryTag.ActorTexture] = 60;
                memoryTagWarmingSizeMbs[(int)MemoryTag.ActorMesh] = 40;
                memoryTagWarmingSizeMbs[(int)MemoryTag.UIRawImage] = 60;
                memoryTagWarmingSizeMbs[(int)MemoryTag.UIIconSpriteAtlas] = 100;
                memoryTagWarmingSizeMbs[(int)MemoryTag.GpuSkinTexture] = 40;
            }
        }

        /// <summary>
        /// Resets the state and the timers, but leaves the thresholds and per-tag counters as they
        /// are until the next Initialize.
        /// </summary>
        public static void OnGameStop()
        {
            isInitialized = false;
            memoryState = MemoryState.Safe;
            unloadEndTime = 0f;
            nextCheckMemTime = 0f;
            curKillLessHpPercent = 0f;
            isNeedUnloadAsset = false;
            nextUnloadAllUnUseTime = 0f;
            unloadAllUnUseTimes = 0;
            graphicMem = 0;
        }


        /// <summary>
        /// CalcMemoryState scans from the highest index down and takes the first threshold at or
        /// below the current MB. Values should therefore rise from mem0 to mem3, and if mem0 is
        /// above the current memory the state stays Safe.
        /// </summary>
        public static void SetMemoryThreshold(int mem0, int mem1, int mem2, int mem3)
        {
            memThresholds = new int[] { mem0, mem1, mem2, mem3 };
        }

        /// <summary>
        /// Starts from the shared unload flag and then lets the policy veto it. For example,
        /// UnloadInMemDangerous while Warm returns false even though the flag is set.
        /// </summary>
        public static bool IsNeedUnloadAsset(AssetUnloadPolicy unloadPolicy)
        {
            bool result = isNeedUnloadAsset;
            if (unloadPolicy == AssetUnloadPolicy.UnloadInMemWarm && memoryState < MemoryState.Warm)
            {
                result = false;
            }
            else if (unloadPolicy == AssetUnloadPolicy.UnloadInMemDangerous && memoryState < MemoryState.Dangerous)
            {
                result = false;
            }
            else if (unloadPolicy == AssetUnloadPolicy.NotUnload)
            {
                result = false;
            }

            return result;
        }

        public static bool IsNeedDestroy(GoDestroyPolicy destroyPolicy)
        {
            bool result = true;
            if (destroyPolicy == GoDestroyPolicy.DestroyInMemWarm && memoryState < MemoryState.Warm)
            {
                result = false;
            }
            else if (destroyPolicy == GoDestroyPolicy.DestroyInMemDangerous && memoryState < MemoryState.Dangerous)
            {
                result = false;
            }
            else if (destroyPolicy == GoDestroyPolicy.NotDestroy)
            {
                result = false;
            }

            return result;
        }

        /// <summary>
        /// The counters are in bytes and are shared by all callers; Defualt-tagged sizes are
        /// ignored.
        /// </summary>
        public static void IncMemoryTagSize(MemoryTag memoryTag, int size, string assetName)
        {
            if (memoryTag == MemoryTag.Defualt)
            {
                return;
            }
            memoryTagSizeBytes[(int)memoryTag] += size;
        }

        public static void DecMemoryTagSize(MemoryTag memoryTag, int size, string assetName)
        {
            if (memoryTag == MemoryTag.Defualt)
            {
                return;
            }
            memoryTagSizeBytes[(int)memoryTag] -= size;
        }

        public static int GetMemoryTagSize(MemoryTag memoryTag)
        {
            return memoryTagSizeBytes[(int)memoryTag];
        }

        /// <summary>
        /// Compares bytes against MB times 1024 times 1024. For example, with Low capacity
        /// SceneTexture warns from 15 MB, which is 15,728,640 bytes.
        /// </summary>
        public static bool IsMemoryTagWarming(MemoryTag memoryTag)
        {
            if (memoryTag <= MemoryTag.Defualt)
            {
                return false;
            }
            return memoryTagSizeBytes[(int)memoryTag] >= memoryTagWarmingSizeMbs[(int)memoryTag] * 1024 * 1024;
        }

        /// <summary>
        /// Frame time is sampled once per second; the four calculations below depend on each other,
        /// so they must run in this order.
        /// </summary>
        public static void Update()
        {
            if (!isInitialized)
            {
                return;
            }
            var curTime = SRPTime.GetFrameTime();
            if (curTime < nextCheckMemTime)
            {
                return;
            }
            nextCheckMemTime = curTime + 1;


            reserveMem = UnityEngine.Profiling.Profiler.GetTotalReservedMemoryLong();
            monoMem = UnityEngine.Profiling.Profiler.GetMonoUsedSizeLong() ;
            // Reserved memory plus graphicMem, both in bytes, converted to whole MB.
            curMemMb = (int)((reserveMem + graphicMem) / 1024 / 1024);
            CalcMemoryState();
            CalcKillPercent();
            CalcIsNeedUnloadAsset();
            UpdateCrash();
        }

        /// <summary>
        /// With Low thresholds {0, 240, 300, 350}, 310 MB is at least 300 but below 350, which
        /// gives index 2, Dangerous.
        /// </summary>
        private static void CalcMemoryState()
        {
            memoryState = MemoryState.Safe;
            // 计算当前内存状态
            for (int i = memThresholds.Length - 1; i >= 0; --i)
            {
                if (curMemMb >= memThresholds[i])
                {
                    memoryState = (MemoryState)i;
                    break;
                }
            }
        }

        /// <summary>
        /// Interpolates from this state's percentage toward the next state's over 30 MB, capped at
        /// the next one; Crash tops out at 0.95. For example, Dangerous at 310 MB with Low
        /// thresholds gives 0.3 + (0.8 - 0.3) × 10/30 ≈ 0.467.
        /// </summary>
        private static void CalcKillPercent()
        {
            int curThreshold = (int)memoryState;
            int minMem = memThresholds[curThreshold];
            float minKillPercent = killLessHpPercents[curThreshold];
            float maxKillPercent = curThreshold + 1 >= killLessHpPercents.Length ? 0.95f : killLessHpPercents[curThreshold + 1];

            float calcPercent = (curMemMb - minMem) / 30.0f;
            calcPercent = calcPercent > 1.0 ? 1.0f : calcPercent;
            curKillLessHpPercent = minKillPercent + (maxKillPercent - minKillPercent) * calcPercent;
        }

        /// <summary>
        /// Every sample above Safe pushes the deadline 5 seconds ahead, so the flag stays true for
        /// up to 5 seconds after memory falls back to Safe.
        /// </summary>
        private static void CalcIsNeedUnloadAsset()
        {
            float curTime = SRPTime.GetFrameTime();
            if (memoryState > MemoryState.Safe)
            {
                unloadEndTime = curTime + 5;
            }

            if (unloadEndTime > 0 && curTime < unloadEndTime)
            {
                isNeedUnloadAsset = true;
            }
            else
            {
                unloadEndTime = 0;
                isNeedUnloadAsset = false;
            }
        }
        
        /// <summary>
        /// Entering Crash arms a timestamp 5 seconds ahead. Once that time passes, the timestamp is
        /// moved 15 seconds further, and leaving Crash resets it to 0. Nothing else happens here.
        /// </summary>
        private static void UpdateCrash()
        {
            if (memoryState < MemoryState.Crash)
            {
                nextUnloadAllUnUseTime = 0;
                return;
            }

            float curTime = SRPTime.GetFrameTime();
            if (nextUnloadAllUnUseTime == 0)
            {
                nextUnloadAllUnUseTime = curTime + 5;
                return;
            }
            if (nextUnloadAllUnUseTime > 0 && curTime >= nextUnloadAllUnUseTime)
            {
                nextUnloadAllUnUseTime = curTime + 15;
            }
        }

        /// <summary>
        /// Returns an estimated byte size for render textures, textures, sprites (through their
        /// texture) and meshes, and 0 for any other asset.
        /// </summary>
        public static int CalcAssetMemSize(UnityEngine.Object asset)
        {
            if (asset is RenderTexture)
            {
                return CalcRTSize(asset as RenderTexture);
            }
            else if (asset is Texture2D)
            {
                return CalcTextureSize(asset as Texture2D);
            }
            else if (asset is Sprite)
            {
                return CalcTextureSize((asset as Sprite).texture);
            }
            else if (asset is Mesh)
            {
                return CalcMeshSize(asset as Mesh);
            }
            return 0;
        }

        /// <summary>
        /// Picks bits per pixel from the format, with 32 for formats not listed, then divides by 8.
        /// For example, a 1024×1024 texture at 32 bits gives 4,194,304 bytes.
        /// </summary>
        private static int CalcRTSize(RenderTexture rt)
        {
            int sizeByte = 0;
            int count = rt.width * rt.height;
            var format = rt.format;
            if (format == RenderTextureFormat.ARGBFloat || format == RenderTextureFormat.ARGBInt)
            {
                sizeByte = count * 128;
            }
            else if (format == RenderTextureFormat.ARGB64 ||
                format == RenderTextureFormat.ARGBHalf ||
                format == RenderTextureFormat.RGBAUShort ||
                format == RenderTextureFormat.DefaultHDR)
            {
                sizeByte = count * 64;
            }
            else if (format == RenderTextureFormat.RGB565 ||
                    format == RenderTextureFormat.Depth ||
                    format == RenderTextureFormat.R16 ||
                    format == RenderTextureFormat.ARGB1555 ||
                    format == RenderTextureFormat.ARGB4444 ||
                    format == RenderTextureFormat.RHalf)
            {
                sizeByte = count * 16;
            }
            else if (format == RenderTextureFormat.R8)
            {
                sizeByte = count * 8;
            }
            else
            {
                sizeByte = count * 32;
            }

            return sizeByte / 8;
        }
        
        /// <summary>
        /// ASTC counts 128 bits per block, with integer division by the block area; formats not
        /// listed are estimated as ASTC 6×6. For example, a mipmapped 1024×1024 ASTC_6x6 texture
        /// gives 29,127 × 128 = 3,728,256 bits, times 1.35 gives 5,033,145, and dividing by 8 gives
        /// about 629,143 bytes.
        /// </summary>
        private static int CalcTextureSize(Texture2D texture)
        {
            var format = texture.format;
            int sizeByte = 0;
            int count = texture.width * texture.height;
            if (format == TextureFormat.ASTC_12x12)
            {
                sizeByte = count / 144 * 128;
            }
            else if (format == TextureFormat.ASTC_10x10)
            {
                sizeByte = count / 100 * 128;
            }
            else if (format == TextureFormat.ASTC_8x8)
            {
                sizeByte = count / 64 * 128;
            }
            else if (format == TextureFormat.ASTC_6x6)
            {
                sizeByte = count / 36 * 128;
            }
            else if (format == TextureFormat.ASTC_5x5)
            {
                sizeByte = count / 25 * 128;
            }
            else if (format == TextureFormat.ASTC_4x4)
            {
                sizeByte = count / 16 * 128;
            }
            else if (format == TextureFormat.RGBA32 || format == TextureFormat.ARGB32)
            {
                sizeByte = count * 4 * 8;
            }
            else if (format == TextureFormat.RGFloat)
            {
                sizeByte = count * 2 * 32;
            }
            else
            {
                sizeByte = count / 36 * 128;
            }

            // The 1.35 factor stands in for the extra memory of a mip chain.
            sizeByte = texture.mipmapCount > 1 ? (int)(sizeByte * 1.35f) : sizeByte;
            
            return (int)System.Math.Round((double)(sizeByte / 8f));
        }
        
        /// <summary>
        /// Counts only submesh 0's indices, at 16 bits each, and 32 bits per vertex attribute. For
        /// example, 1000 vertices with 3 attributes and 3000 indices give (48,000 + 96,000) / 8 =
        /// 18,000 bytes.
        /// </summary>
        private static int CalcMeshSize(Mesh mesh)
        {
            var attrNum = mesh.vertexAttributeCount;
            var indexNum = mesh.GetIndexCount(0);
            var vertexNum = mesh.vertexCount;
            int indexSize = (int)(indexNum * sizeof(ushort) * 8);
            int vertexSize = vertexNum * attrNum * sizeof(float) * 8;

            return (int)System.Math.Round((double)((indexSize + vertexSize) / 8f));
        }
    }

}
