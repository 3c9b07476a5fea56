// Stand-in for the Unity.Mathematics package (float2/3/4, float4x4, int2/4, bool2, double3, math): only the members this project calls.
using System;
using UnityEngine;

namespace Unity.Mathematics
{
    public partial struct float2 : IEquatable<float2>
    {
        public float x, y;
        public float2(float x, float y) { this.x = x; this.y = y; }
        public static implicit operator float2(float v) => new float2(v, v);
        public static float2 operator -(float2 a, float2 b) => new float2(a.x - b.x, a.y - b.y);
        public static float2 operator *(float2 a, float2 b) => new float2(a.x * b.x, a.y * b.y);
        public static float2 operator /(float2 a, float2 b) => new float2(a.x / b.x, a.y / b.y);
        public bool Equals(float2 o) => x == o.x && y == o.y;
        public override bool Equals(object o) => o is float2 v && Equals(v);
        /// <summary>
        /// Each HashCode.Combine hash in this file changes from one process to the next;
        /// Unity.Mathematics returns math.hash, which stays the same across runs.
        /// </summary>
        public override int GetHashCode() => HashCode.Combine(x, y);
        public override string ToString() => $"float2({x}f, {y}f)";
    }

    public partial struct float3 : IEquatable<float3>
    {
        public float x, y, z;
        public float3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public float this[int i]
        {
            get => i switch { 0 => x, 1 => y, 2 => z, _ => throw new ArgumentException("index must be between[0...2]") };
            set { switch (i) { case 0: x = value; break; case 1: y = value; break; case 2: z = value; break; default: throw new ArgumentException("index must be between[0...2]"); } }
        }
        public float2 xy => new float2(x, y);
        public static implicit operator float3(float v) => new float3(v, v, v);
        public static implicit operator float3(Vector3 v) => new float3(v.x, v.y, v.z);
        public static implicit operator Vector3(float3 v) => new Vector3(v.x, v.y, v.z);
        public static float3 operator +(float3 a, float3 b) => new float3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static float3 operator -(float3 a, float3 b) => new float3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static float3 operator *(float3 a, float3 b) => new float3(a.x * b.x, a.y * b.y, a.z * b.z);
        public static float3 operator /(float3 a, float3 b) => new float3(a.x / b.x, a.y / b.y, a.z / b.z);
        public bool Equals(float3 o) => x == o.x && y == o.y && z == o.z;
        public override bool Equals(object o) => o is float3 v && Equals(v);
        public override int GetHashCode() => HashCode.Combine(x, y, z);
        public override string ToString() => $"float3({x}f, {y}f, {z}f)";
    }

    public partial struct float4 : IEquatable<float4>
    {
        public float x, y, z, w;
        public float4(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
        public float4(float3 xyz, float w) : this(xyz.x, xyz.y, xyz.z, w) { }
        public float4(float2 xy, float2 zw) : this(xy.x, xy.y, zw.x, zw.y) { }
        public float4(float4 v) : this(v.x, v.y, v.z, v.w) { }
        public float2 xy => new float2(x, y);
        public float2 zw => new float2(z, w);
        public float3 xyz => new float3(x, y, z);
        public static implicit operator float4(float v) => new float4(v, v, v, v);
        public static implicit operator float4(Vector4 v) => new float4(v.x, v.y, v.z, v.w);
        public static float4 operator +(float4 a, float4 b) => new float4(a.x + b.x, a.y + b.y, a.z + b.z, a.w + b.w);
        public static float4 operator *(float4 a, float4 b) => new float4(a.x * b.x, a.y * b.y, a.z * b.z, a.w * b.w);
        public bool Equals(float4 o) => x == o.x && y == o.y && z == o.z && w == o.w;
        public override bool Equals(object o) => o is float4 v && Equals(v);
        public override int GetHashCode() => HashCode.Combine(x, y, z, w);
        public override string ToString() => $"float4({x}f, {y}f, {z}f, {w}f)";
    }

    public partial struct float4x4
    {
        public float4 c0, c1, c2, c3;
    }

    public partial struct double3
    {
        public double x, y, z;
        public double3(double x, double y, double z) { this.x = x; this.y = y; this.z = z; }
        public static implicit operator double3(double v) => new double3(v, v, v);
        public static implicit operator double3(float3 v) => new double3(v.x, v.y, v.z);
    }

    public partial struct int2 : IEquatable<int2>
    {
        public int x, y;
        public int2(int x, int y) { this.x = x; this.y = y; }
        public static implicit operator int2(int v) => new int2(v, v);
        public static int2 operator +(int2 a, int2 b) => new int2(a.x + b.x, a.y + b.y);
        public static int2 operator -(int2 a, int2 b) => new int2(a.x - b.x, a.y - b.y);
        public static int2 operator /(int2 a, int2 b) => new int2(a.x / b.x, a.y / b.y);
        public bool Equals(int2 o) => x == o.x && y == o.y;
        public override bool Equals(object o) => o is int2 v && Equals(v);
        public override int GetHashCode() => HashCode.Combine(x, y);
        public override string ToString() => $"int2({x}, {y})";
    }

    public partial struct int4 : IEquatable<int4>
    {
        public int x, y, z, w;
        public int4(int x, int y, int z, int w) { this.x = x; this.y = y; this.z = z; this.w = w; }
        public bool Equals(int4 o) => x == o.x && y == o.y && z == o.z && w == o.w;
        public override bool Equals(object o) => o is int4 v && Equals(v);
        public override int GetHashCode() => HashCode.Combine(x, y, z, w);
        public override string ToString() => $"int4({x}, {y}, {z}, {w})";
    }

    public partial struct bool2 : IEquatable<bool2>
    {
        public bool x, y;
        public bool2(bool x, bool y) { this.x = x; this.y = y; }
        public static implicit operator bool2(bool v) => new bool2(v, v);
        public bool Equals(bool2 o) => x == o.x && y == o.y;
        public override bool Equals(object o) => o is bool2 v && Equals(v);
        public override int GetHashCode() => (x ? 1 : 0) | (y ? 2 : 0);
        public override string ToString() => $"bool2({x}, {y})";
    }

    public static partial class math
    {
        public static int2 int2(int x, int y) => new int2(x, y);
        public static float2 abs(float2 v) => new float2(MathF.Abs(v.x), MathF.Abs(v.y));
        public static float3 abs(float3 v) => new float3(MathF.Abs(v.x), MathF.Abs(v.y), MathF.Abs(v.z));
        public static int min(int a, int b) => Math.Min(a, b);
        /// <summary>
        /// The float min and max overloads here use MathF.Min and MathF.Max, which give NaN if
        /// either input is NaN; Unity.Mathematics compares with &lt; or &gt;, so a NaN first
        /// argument yields the second.
        /// </summary>
        public static float2 min(float2 a, float2 b) => new float2(MathF.Min(a.x, b.x), MathF.Min(a.y, b.y));
        public static float3 min(float3 a, float3 b) => new float3(MathF.Min(a.x, b.x), MathF.Min(a.y, b.y), MathF.Min(a.z, b.z));
        public static float max(float a, float b) => MathF.Max(a, b);
        public static int max(int a, int b) => Math.Max(a, b);
        public static float2 max(float2 a, float2 b) => new float2(MathF.Max(a.x, b.x), MathF.Max(a.y, b.y));
        public static float3 max(float3 a, float3 b) => new float3(MathF.Max(a.x, b.x), MathF.Max(a.y, b.y), MathF.Max(a.z, b.z));
        public static float saturate(float v) => Math.Clamp(v, 0f, 1f);
        public static float4 saturate(float4 v) => new float4(saturate(v.x), saturate(v.y), saturate(v.z), saturate(v.w));
        public static float dot(float2 a, float2 b) => a.x * b.x + a.y * b.y;
        public static float dot(float3 a, float3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
        public static double dot(double3 a, double3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
        public static float lengthsq(float3 v) => dot(v, v);
        public static float length(float3 v) => MathF.Sqrt(dot(v, v));
        public static float3 normalize(float3 v) { float l = length(v); return new float3(v.x / l, v.y / l, v.z / l); }
        public static float distance(float3 a, float3 b) => length(b - a);
        public static float distancesq(float3 a, float3 b) => lengthsq(b - a);
        public static float radians(float degrees) => degrees * 0.0174532925f;
        public static float tan(float v) => MathF.Tan(v);
        public static float4 mul(float4x4 m, float4 v) => m.c0 * v.x + m.c1 * v.y + m.c2 * v.z + m.c3 * v.w;
    }
}
