/*
 * Keeps parsed message bodies in arrival order. PushBuffer copies each body onto the end of one
 * NetBuffer and queues its length, and PopBuffer copies the oldest body out and consumes it.
 */
using System;
using System.Collections.Generic;

namespace SrpEngine.Modules
{
    sealed class ReadMessage
    {
        public NetBuffer buffer;                        // 缓冲区
        public Queue<int> readQueue;                    // 读取消息队列
        private int ReadLength = 1024 * 64;
        
        public ReadMessage()
        {
            buffer = new NetBuffer(ReadLength);
            readQueue = new Queue<int>();
        }

        // 消息的数量即为读取队列的长度
        public int MessageCount
        {
            get { return readQueue.Count; }
        }

        // 入队
        public void PushBuffer(byte[] sourceBuffer, int sourceIndex, int length)
        {
            int offset = buffer.Prepare(length);
            Array.Copy(sourceBuffer, sourceIndex, buffer.Buffer, offset, length);
            buffer.Submit(length);
            readQueue.Enqueue(length);
        }

        // 查看队列头数据包的长度
        public int PeekBufferLength()
        {
            // Queue.Peek throws on an empty queue, so callers check MessageCount first, as Update
            // does.
            return readQueue.Peek();
        }

        // 出队存储
        public void PopBuffer(byte[] messageBuffer)
        {
            int length = readQueue.Dequeue();
            Array.Copy(buffer.Buffer, buffer.DataStart, messageBuffer, 0, length);
            buffer.Consume(length);
        }
    }
}
