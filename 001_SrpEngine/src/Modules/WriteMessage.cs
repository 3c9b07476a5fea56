/*
 * Builds one outgoing frame, a 4-byte little-endian body length followed by the body, in a
 * MemoryStream that is kept across uses. Instances are pooled through Alloc and Free.
 */
using System.Collections.Generic;
using System.IO;

namespace SrpEngine.Modules
{
    sealed class WriteMessage
    {
        private const int PoolCount = 20;
        static Stack<WriteMessage> pool = new Stack<WriteMessage>();

        private uint length;
        private MemoryStream stream;

        public uint Length
        {
            get { return length; }
        }

        public int ByteSended { get; set; }

        public byte[] Buffer
        {
            // GetBuffer returns the stream's whole backing array, which can be longer than the
            // frame, so readers must stop at BufferLength.
            get { return stream?.GetBuffer(); }
        }

        public int BufferLength
        {
            get { return stream != null ? (int)stream.Length : 0; }
        }

        public void Dispose()
        {
            if (stream != null)
            {
                stream.Dispose();
                stream = null;
            }
        }

        public static WriteMessage Alloc()
        {
            if (pool.Count > 0)
            {
                return pool.Pop();
            }

            return new WriteMessage();
        }

        /// <summary>
        /// Up to 20 messages are kept with their streams for reuse; any beyond that have their
        /// stream disposed.
        /// </summary>
        public static void Free(WriteMessage message)
        {
            if (pool.Count < PoolCount)
            {
                message.length = 0;
                message.ByteSended = 0;
                pool.Push(message);
            }
            else
            {
                message.Dispose();
            }
        }

        /// <summary>
        /// 在数据前写入4字节消息长度，结构为消息长度+消息体
        /// 使用小端存储 数据以小端序列写入MemoryStream
        /// </summary>
        /// <param name="data"></param>
        public void SetData(byte[] data)
        {
            if (stream == null)
            {
                stream = new MemoryStream(4 + data.Length);
            }
            else
            {
                // A reused stream is rewound and truncated so no bytes of the previous frame
                // remain.
                stream.Seek(0, SeekOrigin.Begin);
                stream.SetLength(0);
            }

            // Example: a 300-byte body gives the prefix 2C 01 00 00, and the stream then holds 304
            // bytes.
            uint sizeLength = (uint)data.Length;
            byte[] bitSizeLength = new byte[]
            {
                (byte)(sizeLength & 0xff),
                (byte)((sizeLength >> 8) & 0xff),
                (byte)((sizeLength >> 16) & 0xff),
                (byte)((sizeLength >> 24) & 0xff)
            };
            stream.Write(bitSizeLength, 0, 4);
            stream.Write(data, 0, data.Length);
            length = sizeLength;
        }
    }
}
