/*
 * Holds a batch of WriteMessages that are sent one after another, with curIndex marking the next
 * message to send. Payload is the count still unsent, and Pop advances the cursor after a message
 * is fully sent. Groups and their messages are pooled, and a recycled group reuses its list slots.
 */
using System.Collections.Generic;

namespace SrpEngine.Modules
{
    sealed class WriteMessageGroup
    {
        private const int PoolCount = 2;
        static Stack<WriteMessageGroup> pool = new Stack<WriteMessageGroup>();
        public List<WriteMessage> messagesList = new List<WriteMessage>();
        private int totalMessageCount;

        private int curIndex; // 记录当前发送的节点索引

        public static WriteMessageGroup Alloc()
        {
            if (pool.Count > 0)
            {
                return pool.Pop();
            }

            return new WriteMessageGroup();
        }

        /// <summary>
        /// Dispose runs for each freed group and returns its messages to WriteMessage's pool, but
        /// only two groups are kept; any others are simply dropped.
        /// </summary>
        public static void Free(WriteMessageGroup group)
        {
            group.Dispose();
            if (pool.Count < PoolCount)
            {
                pool.Push(group);
            }
        }

        // 传入的数据外部经过合并，可能整组数据是一个消息，也可能是多个消息
        public void Dispose()
        {
            for (int i = 0; i < totalMessageCount; i++)
            {
                WriteMessage.Free(messagesList[i]);
                messagesList[i] = null;
            }

            totalMessageCount = 0;
            curIndex = 0;
        }

        // 总个数即队列长度
        public int TotalMessageCount
        {
            get { return totalMessageCount; }
        }

        // 使用总节点个数减去已网络发送的个数即得到期待完成的载荷
        public int Payload
        {
            // Example: 5 messages with 2 popped leaves a Payload of 3.
            get { return totalMessageCount - curIndex; }
        }

        /// <summary>
        /// 将对应数据压缩对应的消息长度，结构为消息长度+消息体【id+序列化后的消息】并添加至messagesList
        /// </summary>
        public void SetData(byte[] data)
        {
            WriteMessage message = WriteMessage.Alloc();
            message.SetData(data);
            message.ByteSended = 0;
            // Slots nulled by Dispose are reused before the list grows, so a recycled group keeps
            // its list capacity.
            if (totalMessageCount >= messagesList.Count)
            {
                messagesList.Add(message);
            }
            else
            {
                messagesList[totalMessageCount] = message;
            }

            totalMessageCount++;
        }

        // 使用网络发送
        public WriteMessage GetWriteMessage()
        {
            return messagesList[curIndex];
        }

        // 网络发送成功之后节点后移
        public void Pop()
        {
            curIndex++;
        }
    }
}
