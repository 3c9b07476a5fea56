using System;
using System.IO;
using System.IO.Compression;

namespace SrpEngine.WebGL
{
    /// <summary>
    /// The pack header and its Brotli body. Header (little-endian, LzmaHeadByteSize bytes):
    /// Int32 total file size including the header, Byte 1 when the body is Brotli-compressed
    /// (0 when stored as it is), Int32 size of the body once decompressed.
    /// </summary>
    public static class MemoryStreamUtility
    {
        public const int LzmaHeadByteSize = 9;

        public static bool TryReadLzmaHeader(WebGLSharedBuffers.SharedBuffer buffer, out int totalSize, out bool isCompressed, out int decompressSize)
        {
            totalSize = 0;
            isCompressed = false;
            decompressSize = 0;
            if (null == buffer || null == buffer.bytes || buffer.Length < LzmaHeadByteSize || buffer.bytes[4] > 1)
            {
                return false;
            }
            totalSize = BitConverter.ToInt32(buffer.bytes, 0);
            isCompressed = buffer.bytes[4] == 1;
            decompressSize = BitConverter.ToInt32(buffer.bytes, 5);
            return totalSize >= LzmaHeadByteSize && decompressSize >= 0;
        }

        public static bool CheckVaildLzmaBytes(WebGLSharedBuffers.SharedBuffer buffer)
        {
            return TryReadLzmaHeader(buffer, out int totalSize, out _, out _) && totalSize == buffer.Length;
        }

        /// <summary>
        /// A writable stream over the buffer's bytes [0, Length).
        /// </summary>
        public static MemoryStream CreateMemoryStream(WebGLSharedBuffers.SharedBuffer buffer)
        {
            return new MemoryStream(buffer.bytes, 0, buffer.Length, true, true);
        }

        /// <summary>
        /// Decompresses src from srcOffset into dst.bytes from dstOffset, up to dst.Length, and
        /// returns the number of bytes written.
        /// </summary>
        public static int DeCompressToFixStreamInBrotli(MemoryStream src, WebGLSharedBuffers.SharedBuffer dst, int srcOffset, int dstOffset)
        {
            src.Position = srcOffset;
            int total = 0;
            using (var brotli = new BrotliStream(src, CompressionMode.Decompress, true))
            {
                int read;
                while (dstOffset + total < dst.Length && (read = brotli.Read(dst.bytes, dstOffset + total, dst.Length - dstOffset - total)) > 0)
                {
                    total += read;
                }
            }
            return total;
        }
    }
}
