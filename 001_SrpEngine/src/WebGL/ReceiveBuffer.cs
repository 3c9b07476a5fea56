/*
 * Reassembles length-prefixed messages from a stream of received bytes. Each write appends to one
 * MemoryStream and then scans for complete frames, each a 4-byte length followed by that many
 * bytes. Complete frames are queued as offset and length pairs into the stream's array, and
 * callers drain them with PeekBufferLength and FetchMessageInQueue. Once every written byte has
 * been fetched, the next write rewinds to the start. writePos marks the end of written data,
 * readPos the end of parsed frames, and freePos the end of the last fetched message.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using UnityEngine;

namespace SrpEngine.WebGL
{
    public class ReceiveBuffer
    {
        struct Message
        {
            public int offset;
            public int length;
        }

        const int defaultBufferSize = 1024 * 1024 * 2;
        private MemoryStream stream;
        private Queue<Message> messageQueue;

        private int writePos = 0;
        private int readPos = 0;
        private int freePos = 0;

        public ReceiveBuffer()
        {
            stream = new MemoryStream(defaultBufferSize);
            // The length is set to the 2 MiB capacity so the pointer overload can copy anywhere in
            // the backing array.
            stream.SetLength(stream.Capacity);
            messageQueue = new Queue<Message>();
        }

        public void Dispose()
        {
            stream.Dispose();
            messageQueue.Clear();
        }

        public int MessageCount
        {
            get { return messageQueue.Count; }
        }

        public byte[] Buffer
        {
            // GetBuffer returns the current backing array, which is replaced when the stream
            // grows, so fetch it again after any write.
            get { return stream.GetBuffer(); }
        }

        public int GetWaitFetchSize()
        {
            // Counts bytes written but not yet fetched, including queued frames and any partial
            // frame.
            return writePos - freePos;
        }

        public void WriteBuffer(IntPtr msgPtr,int length)
        {
            TryReseet();
            // Example: with capacity 2,097,152, position 2,000,000 and length 200,000, the
            // shortfall is 102,848, so capacity becomes max(2,516,582, 2,200,000) = 2,516,582.
            int spaceSize = (int)stream.Position + length - stream.Capacity;
            if(spaceSize > 0)
            {
                int newSpaceSize = Mathf.Max((int)(stream.Capacity * 1.2f), stream.Capacity + spaceSize);
                stream.Capacity = newSpaceSize;
                stream.SetLength(stream.Capacity);
                Debug.LogErrorFormat("[ReceiveBuffer] WriteBuffer,  {0}, {1}, {2}", stream.Capacity, length, stream.Length);
            }

            byte[] buffer = stream.GetBuffer();
            int offset = (int)stream.Position;

            // The bytes are copied straight into the backing array and Position is then moved
            // forward by hand, since the copy bypasses the stream.
            Marshal.Copy(msgPtr, buffer, offset, length);
            stream.Seek(length, SeekOrigin.Current);
            writePos += length;
            ProcessReadBuffer();
        }

        public void WriteBuffer(byte[] data, int length)
        {
            TryReseet();
            // MemoryStream.Write enlarges the stream itself when needed.
            stream.Write(data, 0, length);
            writePos += length;
            ProcessReadBuffer();
        }

        private void TryReseet()
        {
            // The buffer resets only when every written byte has been fetched. A partial frame or
            // an unfetched message keeps all earlier data in place, so the queued offsets stay
            // valid.
            if (freePos >= writePos)
            {
                freePos = 0;
                writePos = 0;
                readPos = 0;

                stream.Seek(0, SeekOrigin.Begin);
            }
        }

        private void ProcessReadBuffer()
        {
            while ((writePos - readPos) >= 4)
            {
                // SendBuffer writes this length low byte first.
                uint packetSize = BitConverter.ToUInt32(this.Buffer, readPos);
                // Sizes above int.MaxValue - 4 cannot fit in the int offsets, so they throw
                // InvalidDataException.
                if (packetSize > int.MaxValue - 4)
                {
                    throw new InvalidDataException(string.Format("[ReceiveBuffer] invalid packet size: {0}", packetSize));
                }
                // An incomplete frame stops the scan until more data arrives. Example: with 10
                // bytes buffered, a length of 6 is complete (4 + 6), and a length of 8 is not.
                if ((long)(writePos - readPos) < 4L + packetSize)
                {
                    break;
                }
                
                Message message = new Message();
                message.offset = readPos + 4;
                message.length = (int)packetSize;
                messageQueue.Enqueue(message);
                readPos = message.offset + message.length;

                // With profiling on, the first two payload bytes are reported as the message id.
                if (WebGLSocketProfile.isOpen)
                {
                    ushort msgId = BitConverter.ToUInt16(this.Buffer, message.offset);
                    WebGLSocketProfile.OnReceiveMsg(msgId, message.length);
                }
            }
        }

        public int PeekBufferLength()
        {
            // Queue.Peek throws when nothing is queued, so check MessageCount first.
            Message message = messageQueue.Peek();
            return message.length;
        }

        public int FetchMessageInQueue(byte[] messageBuffer)
        {
            // The caller's array must hold at least the message length, which PeekBufferLength
            // gives. Moving freePos past this message lets TryReseet rewind once everything is
            // fetched.
            Message message = messageQueue.Dequeue();
            System.Buffer.BlockCopy(this.Buffer, message.offset, messageBuffer, 0, message.length);
            freePos = message.offset + message.length;
            return message.length;
        }
    }
}
