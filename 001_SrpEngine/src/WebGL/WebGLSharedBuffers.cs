/*
 * Pools large byte arrays that are reused only at an exact size, keeps running byte counters, and,
 * while the WebGL memory profile is open, records every allocate, reuse, release and destroy.
 * Allocate takes either a per-type size from bufferSizes or an explicit dynamic size. It reuses a
 * Free buffer of the same size from buffers or creates a new one, then marks it Using. Release
 * marks a buffer Free and, for Immediate, drops it from the pool at once. Delay buffers are
 * dropped by DestroyAllUnused, or by Update after a long idle time, and DonotDestory buffers stay
 * pooled until OnGameStop. Initialize must run first, since it creates bufferSizes.
 */
using System.Collections.Generic;
using System.Text;
using SrpEngine.Modules;
using UnityEngine;

namespace SrpEngine.WebGL
{
    public class WebGLSharedBuffers
    {
        /// <summary>
        /// Every value below MaxCount indexes bufferSizes, and MaxCount is that array's length;
        /// Dynamic and Zero both stay at 0.
        /// </summary>
        public enum BufferSizeType
        {
            Dynamic,
            Zero,

            CompressBr,
            ABDecompressBr,
            LuaDecompressBr,
            AssetBundle,

            MaxCount
        }

        public enum State
        {
            None,
            Using,
            Free,
            Destroy,
        }

        /// <summary>
        /// Immediately and CLUA share Immediate's value, so they compare equal to it and destroy
        /// the buffer on release.
        /// </summary>
        public enum DestroyType
        {
            Immediate,
            Delay,
            DonotDestory,
            Immediately = Immediate,
            CLUA = Immediate,
        }

        public class SharedBuffer
        {
            public string name;
            public byte[] bytes;
            /// <summary>
            /// Length of the byte array; pooling matches on it exactly, and it is the amount added
            /// to and taken from the counters.
            /// </summary>
            public int size;
            public BufferSizeType sizeType;
            public State state;
            public DestroyType disposeType;
            /// <summary>
            /// Frame time of the last Release, which Update uses to measure idle time for Delay
            /// buffers.
            /// </summary>
            public float lastReleaseTime;

            //真实使用的长度
            private int length;

            /// <summary>
            /// Set to the requested size on every allocation, which equals size because reuse
            /// requires an exact match; its setter is public.
            /// </summary>
            public int Length
            {
                get { return length; }
                set { length = value; }
            }
        }

        private static int[] bufferSizes;

        /// <summary>
        /// usingBufferSize sums the sizes handed out and not yet released; totalBufferSize covers
        /// every buffer still held in the pool.
        /// </summary>
        public static int usingBufferSize = 0; //正在被使用的buffer大小
        public static int totalBufferSize = 0; //未释放的总大小
        /// <summary>
        /// allocatedSize only grows, as buffers are created, until OnGameStop. allocatedFixedSize
        /// counts only buffers created for a non-Dynamic type.
        /// </summary>
        public static int allocatedSize = 0;
        public static int allocatedFixedSize = 0;

        private static bool isInitialized = false;
        private static List<SharedBuffer> buffers = new List<SharedBuffer>();
        /// <summary>
        /// Round-robin cursor into buffers for Update, wrapped to 0 when it passes the end.
        /// </summary>
        private static int loopIndex = 0;
        private static List<LogItem> logList = new List<LogItem>();

        public static void Initialize()
        {
            isInitialized = true;
            bufferSizes = new int[(int)BufferSizeType.MaxCount];
            //[0] = dynamic, 无需设置
            bufferSizes[(int)BufferSizeType.Zero] = 0;
            // 3 * 1024 * 1024 is 3145728 bytes, reported as 3m by the logs.
            bufferSizes[(int)BufferSizeType.CompressBr] = 3 * 1024 * 1024;
            bufferSizes[(int)BufferSizeType.ABDecompressBr] = 3 * 1024 * 1024;
            bufferSizes[(int)BufferSizeType.LuaDecompressBr] = 1 * 1024 * 1024;
            bufferSizes[(int)BufferSizeType.AssetBundle] = 1 * 1024 * 1024;
        }

        public static void OnGameStop()
        {
            isInitialized = false;
            usingBufferSize = 0;
            totalBufferSize = 0;
            allocatedSize = 0;
            allocatedFixedSize = 0;
            buffers.Clear();
            loopIndex = 0;
            logList.Clear();
        }
        
        /// <summary>
        /// Sizes only grow: with CompressBr at 3m, asking for 2m leaves 3m and asking for 4m sets
        /// 4m. After a change, pooled buffers of the old size no longer match this type.
        /// </summary>
        public static void SetBufferSize(BufferSizeType sizeType, int size)
        {
            if (size > bufferSizes[(int)sizeType])
            {
                bufferSizes[(int)sizeType] = size;
            }

            if (IsMemoryProfileOpen())
            {
                Log($"【设置】 sizeType={sizeType}, size={size / 1024 / 1024}m");
            }
        }

        public static int GetBufferSize(BufferSizeType sizeType)
        {
            return bufferSizes[(int)sizeType];
        }

        public static SharedBuffer Allocate(BufferSizeType sizeType, string name)
        {
            return InternalAllocate(sizeType, bufferSizes[(int)sizeType], name);
        }

        public static SharedBuffer Allocate(int size, string name)
        {
            return InternalAllocate(BufferSizeType.Dynamic, size, name);
        }

        /// <summary>
        /// Adds the size to usingBufferSize whether the buffer was reused or newly created.
        /// </summary>
        private static SharedBuffer InternalAllocate(BufferSizeType sizeType, int size, string name)
        {
            SharedBuffer buffer;
            var isInpool =false;
            buffer = TryGetOrAllocateBuffer(sizeType, size, name, out isInpool);
            buffer.state = State.Using;
            buffer.Length = size;

            //统计大小
            usingBufferSize += size;
            // Keeps totalBufferSize at least as large as usingBufferSize.
            totalBufferSize = usingBufferSize > totalBufferSize ? usingBufferSize : totalBufferSize;

            if (IsMemoryProfileOpen())
            {
                Log($"【{(isInpool ? "复用" : "分配")}】name={name}, size={size / 1024 / 1024}m, using={usingBufferSize / 1024 / 1024}m, total={totalBufferSize / 1024 / 1024}m, allocated={allocatedSize / 1024 / 1024}m");
            }

            return buffer;
        }

        /// <summary>
        /// A second release, or a release of a destroyed buffer, is logged and returns without
        /// touching the counters.
        /// </summary>
        public static void Release(SharedBuffer buffer, DestroyType disposeType)
        {
            if (buffer == null)
            {
                return;
            }

            if (buffer.state != State.Using)
            {
                Debug.LogErrorFormat("回收: BigBug!!!: 重复释放: {0}, {1}", buffer.name, buffer.state);
                return;
            }

            buffer.disposeType = disposeType;
            buffer.state = State.Free;
            buffer.lastReleaseTime = SRPTime.GetFrameTime();
            usingBufferSize -= buffer.size;
            if (IsMemoryProfileOpen())
            {
                Log($"【回收】 name={buffer.name}, size={buffer.size / 1024 / 1024}m, using={usingBufferSize / 1024 / 1024}m, total={totalBufferSize / 1024 / 1024}m, allocated={allocatedSize / 1024 / 1024}m");
            }
            // Immediate drops the buffer from the pool now; other types leave it Free in buffers
            // for reuse.
            if (disposeType == DestroyType.Immediate)
            {
                InternalDestroy(buffer);
            }
        }
        
        /// <summary>
        /// Walks backwards because InternalDestroy removes the buffer from the list.
        /// </summary>
        public static void DestroyAllUnused()
        {
            for (var i = buffers.Count-1; i >= 0; i--)
            {
                if (buffers[i].state != State.Free)
                {
                    continue;
                }
                if (buffers[i].disposeType != DestroyType.Delay)
                {
                    continue;
                }

                InternalDestroy(buffers[i]);
            }
        }

        /// <summary>
        /// Only removes the pool's reference and subtracts its size from totalBufferSize; a caller
        /// that still holds the SharedBuffer keeps its bytes.
        /// </summary>
        private static void InternalDestroy(SharedBuffer buffer)
        {
            totalBufferSize -= buffer.size;
            buffer.state = State.Destroy;
            buffers.Remove(buffer);
            if (IsMemoryProfileOpen())
            {
                Log($"【释放】内存回Mono: name={buffer.name}, size={buffer.size / 1024 / 1024}m, using={usingBufferSize / 1024 / 1024}m, total={totalBufferSize / 1024 / 1024}m, allocated={allocatedSize / 1024 / 1024}m");
            }
        }

        /// <summary>
        /// Checks a single pooled buffer per call, so with 10 buffers each one is looked at every
        /// 10th call.
        /// </summary>
        public static void Update()
        {
            if (!isInitialized)
                return;
            
            if (buffers.Count <= 0)
                return;

            if (loopIndex >= buffers.Count)
            {
                loopIndex = 0;
            }

            SharedBuffer buffer = buffers[loopIndex];
            loopIndex += 1;
            if (buffer.state != State.Free)
                return;
            if (buffer.disposeType != DestroyType.Delay)
                return;
            var keepAlive = SRPTime.GetFrameTime() - buffer.lastReleaseTime;
            // A Delay buffer is destroyed only when more than 60 SRPTime units have passed since
            // its release.
            if (keepAlive <= 60)
                return;
            InternalDestroy(buffer);
        }

        /// <summary>
        /// First-fit linear search that matches on size alone, whatever the sizeType. A reused
        /// buffer takes the new sizeType and name. A new buffer starts Free, and InternalAllocate
        /// then marks it Using.
        /// </summary>
        private static SharedBuffer TryGetOrAllocateBuffer(BufferSizeType sizeType, int size, string name, out bool isInpool)
        {
            //先从buffer池中查找
            SharedBuffer buffer = null;
            for (var i = 0; i < buffers.Count; i++)
            {
                buffer = buffers[i];
                if (buffer.state == State.Free && size == buffer.size)
                {
                    buffer.sizeType = sizeType;
                    buffer.name = name;
                    isInpool = true;
                    return buffer;
                }
            }

            //创建一个
            buffer = new SharedBuffer();
            buffer.bytes = new byte[size];
            buffer.state = State.Free;
            buffer.name = name;
            buffer.size = size;
            buffer.sizeType = sizeType;
            buffers.Add(buffer);
            // A new 3m CompressBr buffer adds 3m to totalBufferSize, allocatedSize and
            // allocatedFixedSize.
            totalBufferSize += size;
            allocatedSize += size;
            //固定大小buffer统计
            if (buffer.sizeType != BufferSizeType.Dynamic)
            {
                allocatedFixedSize += size;
            }

            isInpool = false;
            return buffer;
        }

        class LogItem
        {
            public string log;
            public float time;
        }

        /// <summary>
        /// Only adds a timestamped entry to logList; nothing is written out until
        /// TryCompleteLoginLog.
        /// </summary>
        static void Log(string log)
        {
            var logItem = new LogItem();
            logItem.log = log;
            logItem.time = SRPTime.GetFrameTime();
            logList.Add(logItem);
        }

        /// <summary>
        /// Hands the whole log plus a snapshot of the buffers to the memory profile when it is
        /// open; logList is kept, not cleared.
        /// </summary>
        public static void TryCompleteLoginLog()
        {
            WebGLMemoryProfile p = WebGLProfiles.GetProfile(WebGLProfileType.WebGLMemoryProfile) as WebGLMemoryProfile;
            if(p.IsOpen())
                p.AddMemoryLog(GetLogContent(logList));
        }
        
        private static bool IsMemoryProfileOpen()
        {
            WebGLMemoryProfile p = WebGLProfiles.GetProfile(WebGLProfileType.WebGLMemoryProfile) as WebGLMemoryProfile;
            return p.IsOpen();
        }
        
        /// <summary>
        /// Writes the timestamped lines, then the Using buffers, then the Free buffers with their
        /// disposeType. Sizes use integer division into MB, so a 512 KB buffer shows as 0m.
        /// </summary>
        private static string GetLogContent(List<LogItem> logList)
        {
            var sb = new StringBuilder();
            var strArray = new string[logList.Count]; 
            
            for (int i = 0; i < strArray.Length; i++)
            {
                sb.Append(
                    $"[{logList[i].time}]{logList[i].log}");
                sb.Append("\n");
            }

            sb.Append("\n正在使用:\n");
            foreach (var buffer in buffers)
            {
                if (buffer.state != State.Using)
                {
                    continue;
                }

                sb.Append($"{buffer.name}, {buffer.size / 1024 / 1024}m\n");
            }

            sb.Append("\n池中但未释放:\n");
            foreach (var buffer in buffers)
            {
                if (buffer.state != State.Free)
                {
                    continue;
                }

                sb.Append($"{buffer.name}, {buffer.size / 1024 / 1024}m, {buffer.disposeType}\n");
            }

            return sb.ToString();
        }
    }
}
