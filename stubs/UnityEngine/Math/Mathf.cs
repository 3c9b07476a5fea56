// Stand-in for Unity's Mathf, Random and LayerMask: only the members this project calls.
using System;

namespace UnityEngine
{
    public static partial class Mathf
    {
        public const float PI = MathF.PI;
        public const float Deg2Rad = MathF.PI / 180f;
        public const float Rad2Deg = 180f / MathF.PI;
        public const float Epsilon = float.Epsilon;
        public static float Max(float a, float b) => a > b ? a : b;
        public static int Max(int a, int b) => a > b ? a : b;
        public static float Max(params float[] values)
        {
            if (values.Length == 0) return 0f;
            float m = values[0];
            foreach (var v in values) m = v > m ? v : m;
            return m;
        }
        public static float Min(float a, float b) => a < b ? a : b;
        public static int Min(int a, int b) => a < b ? a : b;
        public static float Abs(float f) => MathF.Abs(f);
        public static int Abs(int i) => Math.Abs(i);
        public static float Clamp(float v, float min, float max) => v < min ? min : v > max ? max : v;
        public static int Clamp(int v, int min, int max) => v < min ? min : v > max ? max : v;
        public static float Clamp01(float v) => v < 0f ? 0f : v > 1f ? 1f : v;
        public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp01(t);
        public static float SmoothStep(float from, float to, float t)
        {
            t = Clamp01(t);
            t = -2f * t * t * t + 3f * t * t;
            return to * t + from * (1f - t);
        }
        public static float Pow(float f, float p) => MathF.Pow(f, p);
        public static float Sqrt(float f) => MathF.Sqrt(f);
        public static float Log(float f, float p) => MathF.Log(f, p);
        public static float Sin(float f) => MathF.Sin(f);
        public static float Cos(float f) => MathF.Cos(f);
        public static float Tan(float f) => MathF.Tan(f);
        public static float Floor(float f) => MathF.Floor(f);
        public static int FloorToInt(float f) => (int)MathF.Floor(f);
        public static int CeilToInt(float f) => (int)MathF.Ceiling(f);
        public static int RoundToInt(float f) => (int)MathF.Round(f);
        public static bool Approximately(float a, float b) =>
            MathF.Abs(b - a) < MathF.Max(1E-06f * MathF.Max(MathF.Abs(a), MathF.Abs(b)), Epsilon * 8f);
        public static float GammaToLinearSpace(float v) =>
            v <= 0.04045f ? v / 12.92f : v < 1f ? MathF.Pow((v + 0.055f) / 1.055f, 2.4f) : MathF.Pow(v, 2.2f);
        public static float LinearToGammaSpace(float v) =>
            v <= 0f ? 0f : v <= 0.0031308f ? 12.92f * v : v < 1f ? 1.055f * MathF.Pow(v, 1f / 2.4f) - 0.055f : MathF.Pow(v, 1f / 2.2f);
    }

    public static partial class Random
    {
        static readonly System.Random s_Rng = new System.Random();
        /// <summary>
        /// value and the float Range draw from NextDouble, which excludes 1, so max is rarely if
        /// ever returned; Unity documents both ends of these ranges as inclusive.
        /// </summary>
        public static float value => (float)s_Rng.NextDouble();
        public static float Range(float min, float max) => min + (float)s_Rng.NextDouble() * (max - min);
        public static int Range(int min, int max) => max <= min ? min : s_Rng.Next(min, max);
    }

    public partial struct LayerMask
    {
        // Unity's built-in layer names; user layers have no name in the stand-in.
        static readonly string[] s_Names = { "Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI" };
        int m_Mask;
        public int value { get => m_Mask; set => m_Mask = value; }
        public static implicit operator int(LayerMask m) => m.m_Mask;
        public static implicit operator LayerMask(int i) => new LayerMask { m_Mask = i };
        /// <summary>
        /// Layer names set up in a project's settings are unknown here and give -1, so GetMask
        /// skips them; Unity returns their layer index.
        /// </summary>
        public static int NameToLayer(string name) => name == null ? -1 : Array.IndexOf(s_Names, name);
        public static int GetMask(params string[] names)
        {
            int m = 0;
            foreach (var n in names) { int l = NameToLayer(n); if (l >= 0) m |= 1 << l; }
            return m;
        }
    }
}
