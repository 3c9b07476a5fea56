// Stand-in for Unity's Input, Touch, TouchPhase, TouchType, KeyCode, PlayerPrefs, Screen and Profiler: only the members
// this project calls. PlayerPrefs keeps values in memory for the run; Screen is the size the host sets.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TouchPhase { Began = 0, Moved = 1, Stationary = 2, Ended = 3, Canceled = 4 }
    public enum TouchType { Direct = 0, Indirect = 1, Stylus = 2 }

    public partial struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 rawPosition { get; set; }
        public Vector2 deltaPosition { get; set; }
        public float deltaTime { get; set; }
        public int tapCount { get; set; }
        public TouchPhase phase { get; set; }
        public float pressure { get; set; }
        public float maximumPossiblePressure { get; set; }
        public TouchType type { get; set; }
        public float altitudeAngle { get; set; }
        public float azimuthAngle { get; set; }
        public float radius { get; set; }
        public float radiusVariance { get; set; }
    }

    public enum KeyCode
    {
        None = 0, Tab = 9, Clear = 12, Return = 13, Pause = 19, Escape = 27, Percent = 37, Plus = 43,
        Alpha1 = 49, Alpha2 = 50, Alpha3 = 51, Alpha4 = 52, Alpha5 = 53, Equals = 61, Question = 63, At = 64,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Delete = 127, Insert = 277, End = 279, PageUp = 280, PageDown = 281, F1 = 282, F2, F3, F4, F5,
        LeftControl = 306, Print = 316, Break = 318, Menu = 319
    }

    public static partial class PlayerPrefs
    {
        static readonly Dictionary<string, object> s_values = new Dictionary<string, object>();
        public static void SetInt(string key, int value) => s_values[key] = value;
        public static void SetFloat(string key, float value) => s_values[key] = value;
        public static void SetString(string key, string value) => s_values[key] = value;
        public static int GetInt(string key, int defaultValue) => s_values.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
        public static float GetFloat(string key, float defaultValue) => s_values.TryGetValue(key, out var v) && v is float f ? f : defaultValue;
        public static string GetString(string key, string defaultValue) => s_values.TryGetValue(key, out var v) && v is string s ? s : defaultValue;
        public static bool HasKey(string key) => s_values.ContainsKey(key);
        public static void DeleteKey(string key) => s_values.Remove(key);
        public static void DeleteAll() => s_values.Clear();
        public static void Save() { }
    }

    // No touch device. The host or a test delivers mouse presses with SetMouseButton and moves the pointer with
    // mousePosition; a press or release set between frames is "Down"/"Up" in the next frame.
    public static partial class Input
    {
        public static bool touchSupported => false;
        public static int touchCount => 0;
        public static Touch GetTouch(int index) => throw new ArgumentException("Index out of bounds.");
        static readonly int[] s_downFrame = { -1, -1, -1 }, s_upFrame = { -1, -1, -1 };
        public static Vector3 mousePosition { get; set; }
        public static bool GetMouseButtonDown(int button) => s_downFrame[button] == Time.frameCount;
        public static bool GetMouseButtonUp(int button) => s_upFrame[button] == Time.frameCount;
        public static void SetMouseButton(int button, bool down) => (down ? s_downFrame : s_upFrame)[button] = Time.frameCount + 1;
    }

    public static partial class Screen
    {
        public static int width { get; private set; } = 1334;
        public static int height { get; private set; } = 750;
        /// <summary>
        /// The safe area is always the whole screen here, whereas Unity reports the device's safe
        /// area, which can be smaller on notched screens; SetResolution also ignores fullscreen.
        /// </summary>
        public static Rect safeArea => new Rect(0, 0, width, height);
        public static void SetResolution(int width, int height, bool fullscreen) { Screen.width = width; Screen.height = height; }
    }
}

namespace UnityEngine.Profiling
{
    public static partial class Profiler
    {
        /// <summary>
        /// Profiler samples record nothing, and the memory figures below come from the .NET garbage
        /// collector rather than Unity's own memory accounting.
        /// </summary>
        public static void BeginSample(string name) { }
        public static void EndSample() { }
        public static long GetTotalReservedMemoryLong() => GC.GetGCMemoryInfo().TotalCommittedBytes;
        public static long GetMonoUsedSizeLong() => GC.GetTotalMemory(false);
    }
}
