/*
 * Builds outgoing packets in a MemoryStream as a 4-byte little-endian length followed by the
 * payload. Alloc reuses a pooled instance when one exists and data is not null; otherwise it
 * constructs a new one. Free returns an instance to a static stack capped at 50 entries and
 * disposes the stream of any instance beyond that cap.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace SrpEngine.WebGL
{
    internal sealed class SendBuffer
    {
        const int PoolCount = 50;
        private static Stack<SendBuffer> pool = new Stack<SendBuffer>();

        private MemoryStream stream;

        private int bufferLength;
        /// <summary>
        /// Carried with the packet; this class only stores and resets it.
        /// </summary>
        public bool isClose;

        public SendBuffer(byte[] data,bool isClose)
        {
            this.bufferLength = 0;
            this.isClose = isClose;
            if (data != null)
            {
                SetData(data);
            }
        }

        /// <summary>
        /// 获取发送数据缓冲区的长度
        /// </summary>
        public int BufferLength
        {
            get
            {
                return bufferLength;
            }
        }

        /// <summary>
        /// The backing array can be longer than the packet, for example after reuse with a shorter
        /// payload, so read only BufferLength bytes. The property returns null when no data was
        /// ever set.
        /// </summary>
        public byte[] Buffer
        {
            get
            {
                if (stream == null)
                    return null;
                return stream.GetBuffer();
            }
        }

        public void SetData(byte[] data)
        {
            if (stream == null)
            {
                // On first use the stream is sized exactly; a reused stream is truncated but keeps
                // its capacity.
                stream = new MemoryStream(4 + data.Length);
            }
            else
            {
                stream.Seek(0, SeekOrigin.Begin);
                stream.SetLength(0);
            }

            uint packetSize = (uint)data.Length;

            // Example: a 300-byte payload writes 0x2C, 0x01, 0x00, 0x00 and then the payload, so
            // BufferLength becomes 304.
            stream.WriteByte((byte)(packetSize & 0xFF));
            stream.WriteByte((byte)((packetSize >> 8) & 0xFF));
            stream.WriteByte((byte)((packetSize >> 16) & 0xFF));
            stream.WriteByte((byte)((packetSize >> 24) & 0xFF));
            stream.Write(data, 0, data.Length);
            bufferLength = data.Length + 4;
        }

        public static SendBuffer Alloc(byte[] data,bool isClose=false)
        {
            // A null payload skips the pool and yields a buffer with no stream and a length of 0.
            if (pool.Count > 0 && data != null)
            {
                var sendBuffer = pool.Pop();
                sendBuffer.isClose = isClose;
                sendBuffer.SetData(data);
                return sendBuffer;
            }

            return new SendBuffer(data,isClose);
        }

        public static void Free(SendBuffer sendBuffer)
        {
            // A buffer pushed here keeps its stream and capacity for the next Alloc.
            if (pool.Count < PoolCount)
            {
                pool.Push(sendBuffer);
                return;
            }
            sendBuffer.Dispose();
        }

        private void Dispose()
        {
            if(stream != null)
            {
                stream.Dispose();
                stream = null;
            }
        }
    }
}
