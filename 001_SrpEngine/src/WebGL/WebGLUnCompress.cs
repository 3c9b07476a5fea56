/*
 * Unpacks LZMA data with the 7-Zip LZMA SDK decoder. Decompress takes 5 property bytes followed by
 * compressed data and returns the decoded bytes. ReadHeader parses a packed archive from
 * streamBuffer: a length-prefixed table of named entries, then one LZMA stream. It slices the
 * decoded output by each entry's offset and size into FileDataItem.bytes, stored in a static
 * dictionary keyed by name.
 */
using System;
using System.Collections.Generic;
using System.IO;
using SevenZip.Compression.LZMA;
using UnityEngine;


namespace SrpEngine.WebGL
{
    public class WebGLUnCompress
    {
        /// <summary>
        /// Static and not cleared here, so entries accumulate across calls, and a repeated name
        /// makes Dictionary.Add throw.
        /// </summary>
        private static Dictionary<string, FileDataItem> fileDataDic = new Dictionary<string,FileDataItem>();
        /// <summary>
        /// Byte length of the whole header, counting its own 4-byte field, since parsing starts
        /// right after that field and runs until offset reaches headLen.
        /// </summary>
        private static int headLen;
        /// <summary>
        /// Number of bytes after the header, used only as the initial capacity of the decoded
        /// stream.
        /// </summary>
        private static int contentLen;
        private static byte[] streamBuffer;
        private static MemoryStream stream;

        private static void ReadHeader(MemoryStream stream)
        {
            byte[] buffer = streamBuffer;
            stream = new MemoryStream(buffer);
            int offset = 0;
            {
                //区域长度
                headLen = BitConverter.ToInt32(buffer, offset);
                offset += 4;
            }

            //读取header
            while (offset < headLen)
            {
                {
                    //名称长度
                    int nameLen = BitConverter.ToInt32(buffer, offset);
                    // Each entry is an Int32 name length, the name bytes in Encoding.Default, an
                    // Int32 offset into the decoded data and an Int32 size. For example, a 5-byte
                    // name takes 4 + 5 + 4 + 4 = 17 bytes.
                    offset += 4;

                    //名称
                    string name = System.Text.Encoding.Default.GetString(buffer, offset, nameLen);
                    offset += nameLen;

                    //内容位置
                    int contentOffset = BitConverter.ToInt32(buffer, offset);
                    offset += 4;

                    //文件大小
                    int size = BitConverter.ToInt32(buffer, offset);
                    offset += 4;

                    FileDataItem fileData = new FileDataItem();
                    fileData.name = name;
                    fileData.contentOffset = contentOffset;
                    fileData.size = size;
                    fileDataDic.Add(name, fileData);
                }
            }

            contentLen = (int)stream.Length - headLen;

            //移动到压缩数据部分
            stream.Seek(headLen, 0);

            //读取压缩详细信息
            byte[] bytes = new byte[5];
            // These 5 bytes are the LZMA properties; fewer than 5 bytes after the header throws.
            if (stream.Read(bytes, 0, 5) != 5)
            {
                throw (new Exception("input .lzma is too short"));
            }
            Decoder dc = new Decoder();
            MemoryStream destStream = new MemoryStream(contentLen);
            destStream.Seek(0, 0);
            dc.SetDecoderProperties(bytes);
            // Passes -1 as the output size, so the decoder is not told the decoded length in
            // advance.
            dc.Code(stream, destStream, stream.Length, -1, null);

            //移动到数据开始
            destStream.Seek(0, 0);

            //读取压缩后的结果
            foreach (var kvp in fileDataDic)
            {
                FileDataItem fileData = kvp.Value;
                fileData.bytes = new byte[fileData.size];
                // These reads come from destStream at the entry offset.
                destStream.Seek(fileData.contentOffset, 0);
                // Offsets are relative to the start of the decoded data, not to the archive.
                destStream.Read(fileData.bytes, 0, fileData.size);
            }
        }

        /// <summary>
        /// Copies the input into a stream, reads the 5 property bytes, decodes the rest with an
        /// unknown output length and returns the result as a new array. Input shorter than 5 bytes
        /// throws.
        /// </summary>
        public static byte[] Decompress(byte[] compressBuffer)
        {
            MemoryStream source = new MemoryStream();
            source.Seek(0, 0);
            source.Write(compressBuffer, 0, compressBuffer.Length);
            source.Seek(0, 0);
            byte[] bytes = new byte[5];
            if (source.Read(bytes, 0, 5) != 5)
            {
                throw (new Exception("input .lzma is too short"));
            }
            Decoder dc = new Decoder();
            MemoryStream result = new MemoryStream();
            result.Seek(0, 0);
            dc.SetDecoderProperties(bytes);
            dc.Code(source, result, source.Length, -1, null);
            byte[] ret = result.ToArray();

            // Every successful call logs both sizes through the error log channel.
            Debug.LogErrorFormat("[WebGLBuildCompress] Decompress Succ: {0}=>{1}", compressBuffer.Length, ret.Length);
            return ret;
        }


        /// <summary>
        /// One archive entry: its name and location in the decoded data, with bytes filled in by
        /// ReadHeader after decoding.
        /// </summary>
        public class FileDataItem
        {
            public string name;
            public int contentOffset;
            public int size;
            public byte[] bytes;
        }
    }
}
