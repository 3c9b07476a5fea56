// Stand-in for the Unity members the WebGL modules call that the other stand-in files lack:
// ParticleSystem's main.loop and shape.enabled, and NativeArray's read-only pointer.
using System;
using System.Runtime.InteropServices;
using Unity.Collections;

namespace UnityEngine
{
    public sealed partial class ParticleSystem
    {
        bool m_Loop = true, m_ShapeEnabled = true;
        public partial struct MainModule
        {
            public bool loop { get => m_Owner.m_Loop; set => m_Owner.m_Loop = value; }
        }
        public partial struct ShapeModule
        {
            public bool enabled { get => m_Owner.m_ShapeEnabled; set => m_Owner.m_ShapeEnabled = value; }
        }
    }
}

namespace Unity.Collections
{
    public partial struct NativeArray<T>
    {
        public partial struct ReadOnly
        {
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
