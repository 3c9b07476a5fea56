/*
 * Decompresses a packed bundle of Lua files into a shared buffer, parses its index of names,
 * offsets and sizes, and serves each file as a slice of that buffer. Each file may be loaded once.
 * After that, the bundle can rebuild a smaller buffer holding only the index bytes and the files
 * not yet loaded, which frees memory. clearState sets the order: pool-sized buffers start at
 * WaitRelease and must pass through ReleaseLoadedBuffer, exact-size buffers start at
 * WaitCompaction, and Dispose ends at Destroy.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;

namespace SrpEngine.WebGL
{
    //单个Lzma文件类
    public class WebGLLuaLzmaBundles
    {
        //因为有的手机Lua内存不够，所以支持内存释放的功能
        public class LuaLzmaBundle
        {
            public string name;
            
            
            /// <summary>
            /// Keyed by file name. Offsets here are relative to headEndPos and are rewritten on
            /// compaction; the header bytes kept in the buffer are not.
            /// </summary>
            public Dictionary<string, Header> headerDic = new Dictionary<string, Header>();
            /// <summary>
            /// Every name from the index in parsed order, including files already loaded.
            /// </summary>
            public List<string> luaNames = new List<string>();
            //brBuffer仅仅是大小有用
            public int totalSize;
            //brBuffer仅仅是大小有用
            public int costSize;
            
            public enum ClearState
            {
                None,   //不可清理
                WaitRelease,    //等待清理，clear一次一定会G9次gc，所以降低gc次数
                WaitCompaction,
                Destroy,    //已经释放
            }
            public ClearState clearState;
            
            public class Header
            {
                /// <summary>
                /// Start of the file's data, counted from headEndPos.
                /// </summary>
                public int offset;
                public int size;
                //加载情况，加载了的不能压缩，不需要的才能压
                public bool loaded;
            }
            
            /// <summary>
            /// Holds the decompressed index followed by the file data. ClearLoadedBuffer replaces
            /// it and Dispose sets it to null.
            /// </summary>
            public WebGLSharedBuffers.SharedBuffer sharedBuffer;
            
            /// <summary>
            /// Position of the first data byte: 4 bytes of index length plus the index itself, so a
            /// 200-byte index gives 204.
            /// </summary>
            public int headEndPos;

            /// <summary>
            /// Returns the whole backing array rather than a slice; the caller reads size bytes
            /// starting at offset. The file is marked loaded and its size added to costSize, so a
            /// second request for the same name returns null with offset and size 0.
            /// </summary>
            public byte[] LoadLuaBytes(string luaName, out int offset, out int size)
            {
                size = 0;
                offset = 0;
                if (!headerDic.TryGetValue(luaName, out Header header))
                {
                    Debug.LogErrorFormat("[WebGLLuaLzmaBundles] LoadLuaBytes Error，{0} 不在{1}包里", luaName, name);
                    return null;
                }
                if (header.loaded)
                {
                    Debug.LogErrorFormat("[WebGLLuaLzmaBundles] BigBug！！！重复加载lua文件，{0}", luaName);
                    return null;
                }
                size = header.size;
                offset = headEndPos + header.offset;
                header.loaded = true;
                costSize += size;
                return sharedBuffer.bytes;
            }

            public int GetLuaFileSize(string luaName)
            {
                if (!headerDic.TryGetValue(luaName, out Header header))
                {
                    Debug.LogErrorFormat("[WebGLLuaLzmaBundles] GetLuaFileSize Error，{0} 不在{1}包里", luaName, name);
                    return 0;
                }

                return header.size;
            }

            //免得调gc 
            public void ReleaseLoadedBuffer(WebGLSharedBuffers.DestroyType destroyType)
            {
                // Acts only once, from WaitRelease. Afterwards the bundle waits for
                // TryCompactionBuffer.
                if (clearState != ClearState.WaitRelease)
                {
                    return;
                }
                clearState = ClearState.WaitCompaction;
                ClearLoadedBuffer(destroyType, "ReleaseLoadedBuffer");
            }
            
            //合并Buffer，清理已加载的数据
            public void TryCompactionBuffer()
            {
                if (clearState != ClearState.WaitCompaction)
                {
                    return;
                }
                //当总大小大于5*1024，且已加载部分超过一半，才清理;
                if (totalSize > 5 * 1024 && costSize / (totalSize * 1f) > 0.5)
                {
                    // For example, a totalSize of 10,000 bytes with a costSize of 6,000 gives 0.6,
                    // so the buffer is compacted. With a totalSize of 5,000, nothing happens
                    // however much was loaded.
                    ClearLoadedBuffer(WebGLSharedBuffers.DestroyType.Immediate, "TryCompactionBuffer");
                }
            }
            
            /// <summary>
            /// Builds a new buffer of headEndPos plus the sizes of the unloaded files. It copies
            /// the index bytes, then each unloaded file packed end to end, and rewrites their
            /// offsets to start at 0. Loaded entries keep stale offsets but stay marked loaded, so
            /// LoadLuaBytes never reads them. totalSize becomes the unloaded total and costSize
            /// becomes 0, so a later compaction needs half of the remaining data to be loaded
            /// again.
            /// </summary>
            private void ClearLoadedBuffer(WebGLSharedBuffers.DestroyType destroyType, string reason)
            {
                //Buffer占用情况统计
                int cleanBufferSize = headEndPos;
                foreach (var item in headerDic)
                {
                    if (!item.Value.loaded)
                    {
                        cleanBufferSize += item.Value.size;
                    }
                }
                WebGLSharedBuffers.SharedBuffer luaSharedBuffer = null;
                totalSize = 0;
                costSize = 0;
                // If nothing is left to keep, no buffer is allocated and sharedBuffer ends up
                // null.
                if (cleanBufferSize > 0)
                {
                    luaSharedBuffer = WebGLSharedBuffers.Allocate(cleanBufferSize, $"LuaBuffer_{name}");
                    luaSharedBuffer.Length = cleanBufferSize;
                    MemoryStream stream = MemoryStreamUtility.CreateMemoryStream(luaSharedBuffer);
                    stream.Write(sharedBuffer.bytes, 0, headEndPos);
                    int luaLoadOffset = 0;
                    foreach (var item in headerDic)
                    {
                        if (!item.Value.loaded)
                        {
                            stream.Write(sharedBuffer.bytes, headEndPos + item.Value.offset, item.Value.size);
                            item.Value.offset = luaLoadOffset;
                            luaLoadOffset += item.Value.size;
                            totalSize += item.Value.size;
                        }
                    }
                    stream.Dispose();
                }
                // The memory log reports the old and new sizes in kilobytes and the saving in
                // whole megabytes.
                WebGLMemoryProfile profile = WebGLProfiles.GetProfile(WebGLProfileType.WebGLMemoryProfile) as WebGLMemoryProfile;
                if (profile.IsOpen())
                {
                    profile.AddMemoryLog($"[WebGLLuaLzmaBundles] ClearLoadedBuffer， {reason} # {name}:  {sharedBuffer.Length / 1024}kb=>{cleanBufferSize / 1024}kb，内存节省{(sharedBuffer.Length - cleanBufferSize) / 1024 / 1024}m");
                }
                // The old buffer is released only after its bytes have been copied out.
                WebGLSharedBuffers.Release(sharedBuffer, destroyType);
                sharedBuffer = luaSharedBuffer;
            }
            

            /// <summary>
            /// Marking the bundle destroyed stops both release and compaction from acting again.
            /// </summary>
            public void Dispose(WebGLSharedBuffers.DestroyType destroyType)
            {
                this.clearState = ClearState.Destroy;
                WebGLSharedBuffers.Release(this.sharedBuffer, destroyType);
                this.sharedBuffer = null;
            }
            
            public List<string> GetAllAssetNames()
            {
                return luaNames;
            }
        }
        public static LuaLzmaBundle ReadLzma(string lzmaName, string md5, WebGLSharedBuffers.SharedBuffer sharedBuffer, string filePath, bool useFixedDecompressSize, bool cacheable = true)
        {
            float beginTimeStamp = Time.realtimeSinceStartup;
            WebGLSharedBuffers.SharedBuffer decompressSharedBuffer = null;
            //解压第一个参数是压缩前大小，第二个参数是压缩后大小
            int originSize = 0;
            int decompressSize = 0;
            bool isLzmaCompress;
            // Returns null when the header can't be read or when its first size differs from the
            // length of the given buffer.
            if (!MemoryStreamUtility.TryReadLzmaHeader(sharedBuffer, out originSize, out isLzmaCompress, out decompressSize) || originSize != sharedBuffer.Length)
            {
                Debug.LogErrorFormat("[WebGLLuaLzmaBundles] ReadLzma Fail, 大小不一致， {0}, {1}, {2}", lzmaName, sharedBuffer.Length, originSize);
                return null;
            }

            bool isUseCacheDecompress = false;
            if (isLzmaCompress && cacheable)
            {
                // A cached decompressed copy, keyed by name and md5, is used only for compressed
                // data and only when its size matches decompressSize.
                isUseCacheDecompress = WebGLLoadUtility.iWebglLoad.IsExistLzmaDecompressInWxCache(string.Format("{0}_{1}", lzmaName, md5), out int decompressInCacheSize);
                if (decompressInCacheSize != decompressSize)
                {
                    isUseCacheDecompress = false;
                }
            }
            

            if (!isUseCacheDecompress)
            {
                MemoryStream mem = MemoryStreamUtility.CreateMemoryStream(sharedBuffer);
                // With useFixedDecompressSize the buffer is allocated at exactly decompressSize;
                // otherwise one of the LuaDecompressBr size class is taken. Length is set to
                // decompressSize either way.
                if (useFixedDecompressSize)
                {
                    decompressSharedBuffer = WebGLSharedBuffers.Allocate(decompressSize, $"Decompress_{lzmaName}");
                }
                else
                {
                    decompressSharedBuffer = WebGLSharedBuffers.Allocate(WebGLSharedBuffers.BufferSizeType.LuaDecompressBr, $"Decompress_{lzmaName}");
                }
                decompressSharedBuffer.Length = decompressSize;
                MemoryStreamUtility.DeCompressToFixStreamInBrotli(mem, decompressSharedBuffer, MemoryStreamUtility.LzmaHeadByteSize, 0);
                // The input buffer is released with Delay in both branches, so it has been handed
                // back by the time this method returns.
                WebGLSharedBuffers.Release(sharedBuffer, WebGLSharedBuffers.DestroyType.Delay);
                mem.Dispose();
            }
            else
            {
                WebGLSharedBuffers.Release(sharedBuffer, WebGLSharedBuffers.DestroyType.Delay);
                if (useFixedDecompressSize)
                {
                    decompressSharedBuffer = WebGLSharedBuffers.Allocate(decompressSize, $"Decompress_{lzmaName}");
                }
                else
                {
                    decompressSharedBuffer = WebGLSharedBuffers.Allocate(WebGLSharedBuffers.BufferSizeType.LuaDecompressBr, $"Decompress_{lzmaName}");
                }
                // In this branch, Length is whatever the cache load returns rather than
                // decompressSize.
                decompressSharedBuffer.Length = WebGLLoadUtility.iWebglLoad.TryLoadLzmaDecompressInWxCache(filePath, decompressSharedBuffer);
            }
            LuaLzmaBundle lzmaBundle = new LuaLzmaBundle();
            lzmaBundle.name = lzmaName;
            lzmaBundle.sharedBuffer = decompressSharedBuffer;
            byte[] buffer = decompressSharedBuffer.bytes;
            
            int pos = 0;
            // Index layout: a 32-bit index length, then for each file a 32-bit name length, the
            // name bytes, a 32-bit offset and a 32-bit size.
            int headLen = BitConverter.ToInt32(buffer, pos);
            pos += sizeof(int);
            lzmaBundle.headEndPos = pos + headLen;

            int totalSize = 0;
            while (pos < lzmaBundle.headEndPos)
            {
                int len = BitConverter.ToInt32(buffer, pos);
                pos += sizeof(int);
                string key = Encoding.Default.GetString(buffer, pos, len);
                pos += len;
                int offset = BitConverter.ToInt32(buffer, pos);
                pos += sizeof(int);
                int size = BitConverter.ToInt32(buffer, pos);
                pos += sizeof(int);
                LuaLzmaBundle.Header headInfo = new LuaLzmaBundle.Header();
                headInfo.offset = offset;
                headInfo.size = size;
                headInfo.loaded = false;
                totalSize += size;
                lzmaBundle.luaNames.Add(key);
                // Dictionary.Add throws if the index lists the same name twice.
                lzmaBundle.headerDic.Add(key, headInfo);
            }

            // totalSize is the sum of the file sizes and costSize starts at 0; TryCompactionBuffer
            // compares these two.
            lzmaBundle.totalSize = totalSize;
            // Exact-size buffers skip the WaitRelease step and can be compacted directly.
            lzmaBundle.clearState = useFixedDecompressSize ? LuaLzmaBundle.ClearState.WaitCompaction : LuaLzmaBundle.ClearState.WaitRelease;
            if (WebGLLoginLog.isOpenLog)
            {
                WebGLLoginLog.LogStep($"[WebGLLuaLzmaBundles] ReadLzma，{lzmaBundle.name},  解压大小：{originSize / 1024f / 1024f}m => {decompressSize / 1024f / 1024f}m, Cost: {Time.realtimeSinceStartup - beginTimeStamp}s ");
            }
            
            //压缩过的才需要保存缓存 (压缩的文件已经存进去了，所以不用判断isLzmaCompress)
            if (cacheable && !isUseCacheDecompress)
            {
                // When the bundle is cacheable, a freshly decompressed result is written to the
                // cache, including data that was not compressed.
                if (decompressSharedBuffer != null)
                {
                    WebGLLoadUtility.iWebglLoad.WriteDecompressLzmaBytesInWxCache(lzmaName, md5, decompressSharedBuffer);
                }
            }
            return lzmaBundle;
        }


    }
}
