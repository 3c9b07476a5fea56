// Stand-in for Unity.Collections.NativeArray<T> (managed array underneath, pinned for a read-only pointer) and AsyncGPUReadback: only the members this
// project calls. A readback completes at once with the buffer's data.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Unity.Collections;

namespace Unity.Collections
{
    public enum Allocator { Invalid = 0, None = 1, Temp = 2, TempJob = 3, Persistent = 4 }

    public partial struct NativeArray<T> : IDisposable, IEnumerable<T> where T : struct
    {
        T[] m_Array;
        public NativeArray(int length, Allocator allocator) { m_Array = new T[length]; }
        public NativeArray(T[] array, Allocator allocator) { m_Array = (T[])array.Clone(); }
        public int Length => m_Array?.Length ?? 0;
        public T this[int index] { get => m_Array[index]; set => m_Array[index] = value; }
        public void Dispose() => m_Array = null;
        public T[] ToArray() => m_Array == null ? new T[0] : (T[])m_Array.Clone();
        public ReadOnly AsReadOnly() => new ReadOnly(m_Array);
        public IEnumerator<T> GetEnumerator() => ((IEnumerable<T>)(m_Array ?? new T[0])).GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

        public partial struct ReadOnly
        {
            readonly T[] m_Array;
            internal ReadOnly(T[] array) { m_Array = array; }
            public int Length => m_Array?.Length ?? 0;
            public void CopyTo(T[] array) => Array.Copy(m_Array, array, Length);
            // Native memory does not move: the managed array underneath is pinned for its lifetime.
            internal IntPtr Pin() => m_Array == null ? IntPtr.Zero : GCHandle.Alloc(m_Array, GCHandleType.Pinned).AddrOfPinnedObject();
        }
    }
}

namespace Unity.Collections.LowLevel.Unsafe
{
    public static partial class NativeArrayUnsafeUtility
    {
        public static unsafe void* GetUnsafeReadOnlyPtr<T>(this NativeArray<T>.ReadOnly nativeArray) where T : struct => (void*)nativeArray.Pin();
    }
}

namespace UnityEngine.Rendering
{
    public partial struct AsyncGPUReadbackRequest
    {
        internal Array m_Data;
        /// <summary>
        /// Always reports done; a Unity request stays not done until its readback completes.
        /// </summary>
        public bool done => true;
        public bool hasError => m_Data == null;
        public NativeArray<T> GetData<T>(int layer = 0) where T : struct => m_Data is T[] a ? new NativeArray<T>(a, Allocator.None) : new NativeArray<T>(0, Allocator.None);
    }

    public static partial class AsyncGPUReadback
    {
        public static AsyncGPUReadbackRequest Request(ComputeBuffer src, Action<AsyncGPUReadbackRequest> callback = null)
        {
            var r = new AsyncGPUReadbackRequest { m_Data = src.m_Data };
            // The callback runs at once, inside Request, on the caller's thread; Unity calls it
            // later, once the GPU copy has finished, usually some frames on.
            callback?.Invoke(r);
            return r;
        }
    }
}
