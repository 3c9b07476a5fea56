/*
 * Turns the compressed init-config bundle into the runtime tables of the string pool, bundle
 * manifest, Lua data, lzma info, database and other readers. ReadLzma checks the header against
 * the buffer, then either decompresses the input or, when a cached decompressed copy of matching
 * size exists, loads that copy instead. The decompressed buffer holds a table of section offsets
 * followed by the section data, and each section is passed to a fixed reader chosen by its index.
 * A freshly decompressed buffer is written to the cache before it is released.
 */
using System;
using System.IO;
using UnityEngine;

namespace SrpEngine.WebGL
{
    public class WebGLInitCfgLzmaBundle
    {
        public static void ReadLzma(string lzmaName, string md5, WebGLSharedBuffers.SharedBuffer sharedBuffer, string filePath)
        {
            float getBundleTime = Time.realtimeSinceStartup;
            WebGLSharedBuffers.SharedBuffer decompress = null;
            int outSize = 0;
            int _inSize;
            bool _header;
            // Rejects the input if the header cannot be read or the size it records differs from
            // the buffer length; the caller's buffer is then released here.
            if (!MemoryStreamUtility.TryReadLzmaHeader(sharedBuffer, out _inSize, out _header, out outSize) || _inSize != sharedBuffer.Length)
            {
                Debug.LogErrorFormat("[WebGLInitCfgLzmaBundle] ReadLzma Fail, 大小不一致， {0}, {1}", sharedBuffer.Length, _inSize);
                WebGLSharedBuffers.Release(sharedBuffer, WebGLSharedBuffers.DestroyType.Delay);
                return;
            }

            // The cached copy is used only when the header flag is set, a cache entry named from
            // lzmaName and md5 exists, and its size equals outSize; any mismatch falls back to
            // decompressing.
            bool _existBrotli = _header && WebGLLoadUtility.iWebglLoad.IsExistLzmaDecompressInWxCache(string.Format("{0}_{1}", lzmaName, md5), out int _cacheSize) && _cacheSize == outSize;
            if (!_existBrotli)
            {
                MemoryStream memoryStream = MemoryStreamUtility.CreateMemoryStream(sharedBuffer);
                decompress = WebGLSharedBuffers.Allocate(outSize, "InItCfgDecompress");
                decompress.Length = outSize;
                // Decompression starts after the first LzmaHeadByteSize bytes and fills the
                // preallocated buffer of outSize bytes.
                MemoryStreamUtility.DeCompressToFixStreamInBrotli(
                    memoryStream,
                    decompress,
                    MemoryStreamUtility.LzmaHeadByteSize,
                    0);
                WebGLSharedBuffers.Release(sharedBuffer, WebGLSharedBuffers.DestroyType.Delay);
                memoryStream.Dispose();
            }
            else
            {
                // On the cache path the input bytes are not used; the decompressed length is
                // whatever the cache load reports.
                WebGLSharedBuffers.Release(sharedBuffer, WebGLSharedBuffers.DestroyType.Delay);
                decompress = WebGLSharedBuffers.Allocate(outSize, "InItCfgDecompress");
                decompress.Length = WebGLLoadUtility.iWebglLoad.TryLoadLzmaDecompressInWxCache(filePath, decompress);
            }

            if (WebGLLoginLog.isOpenLog)
            {
                WebGLLoginLog.LogStep($"[WebGLInitCfgLzmaBundle] ReadLzma，解压大小：{sharedBuffer.Length / 1024f / 1024f}m => {(outSize / 1024f / 1024f)}m, Cost: {Time.realtimeSinceStartup - getBundleTime}s ");
            }
                
            getBundleTime = Time.realtimeSinceStartup;

            // Layout: an int32 section count, then that many pairs of int32 start and length, then
            // the data; each start is relative to the end of the pair table.
            byte[] bytes = decompress.bytes;
            int offset = 0;
            int headCount = BitConverter.ToInt32(bytes, offset);
            offset += 4;
            // A count other than 10 is only logged. The loop still walks that many entries, and
            // indexes above 9 match no reader.
            if (headCount != 10)
            {
                Debug.LogErrorFormat("[WebGLUnCompressCfg] ReadCfg, Error!, headCount数量不对，{0}", headCount);
            }

            // With 10 sections the table takes bytes 4 to 83, so the data begins at 84, and a
            // section with start 100 is read from offset 184.
            int startOffset = offset + headCount * 8;
            for (int i = 0; i < headCount; i++)
            {
                int start = BitConverter.ToInt32(bytes, offset);
                offset += 4;
                int length = BitConverter.ToInt32(bytes, offset);
                offset += 4;
                if (i == 0) StringPool.ReadDataInBuffer(bytes, startOffset + start, length);
                            else if (i == 1) WebGLAssetBundleManifest.ReadDataInBuffer(bytes, startOffset + start, length);
                            else if (i == 2) WebGLAssetBundleManifest.ReadLuaDataInBuffer(bytes, startOffset + start, length);
                            else if (i == 3) WebGLLzmaBundles.ReadLzmaInfoInBuffer(bytes, startOffset + start, length);
                            else if (i == 4) WebGLDatabase.ReadDataInBuffer(bytes, startOffset + start, length);
                            else if (i == 5) WebGLStealDownload.ReadDataInBuffer(bytes, startOffset + start, length);
                            else if (i == 6) WebGLLuaConfuse.ReadDataInBuffer(bytes, startOffset + start, length);
                            else if (i == 7) WebGLAliasAtlas.ReadDataInBuffer(bytes, startOffset + start, length);
                            else if (i == 8) WebGLStealLoad.ReadDataInBuffer(bytes, startOffset + start, length);
                            else if (i == 9) MaterialDatas.ReadDataInBuffer(bytes, startOffset + start, length);
            }

            if (WebGLLoginLog.isOpenLog)
            {
                WebGLLoginLog.LogStep($"[WebGLInitCfgLzmaBundle] ReadLzma，反序列化读取数据：Cost: {Time.realtimeSinceStartup - getBundleTime}s ");
            }

            // Only freshly decompressed data is written back, so a buffer loaded from the cache is
            // not written again.
            if (!_existBrotli && decompress != null)
            {
                WebGLLoadUtility.iWebglLoad.WriteDecompressLzmaBytesInWxCache(
                    "lzmas/initcfg_brotli",
                    md5,
                    decompress);
            }

            // Released immediately, after every reader and the optional cache write have used it.
            WebGLSharedBuffers.Release(decompress, WebGLSharedBuffers.DestroyType.Immediate);
        }
    }
}
