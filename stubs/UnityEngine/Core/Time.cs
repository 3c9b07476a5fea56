// Stand-in for Unity's Time, Debug (with its logger) and Application: only the members this project calls.
// Time advances by PlayerLoop.frameDeltaTime each frame; realtimeSinceStartup is the real clock.
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace UnityEngine
{
    public static partial class Time
    {
        static readonly Stopwatch s_clock = Stopwatch.StartNew();
        static float s_time, s_unscaledTime, s_delta, s_unscaledDelta;

        public static float timeScale { get; set; } = 1f;
        public static float time => s_time;
        public static float unscaledTime => s_unscaledTime;
        public static float deltaTime => s_delta;
        public static float unscaledDeltaTime => s_unscaledDelta;
        public static float fixedDeltaTime { get; set; } = 0.02f;
        /// <summary>
        /// Never resets here because nothing restarts it; in Unity it counts from the last scene
        /// load.
        /// </summary>
        public static float timeSinceLevelLoad => s_time;
        public static int frameCount => PlayerLoop.frameCount;
        public static float realtimeSinceStartup => (float)s_clock.Elapsed.TotalSeconds;

        internal static void Advance(float unscaled)
        {
            s_unscaledDelta = unscaled;
            s_unscaledTime += unscaled;
            s_delta = unscaled * timeScale;
            s_time += s_delta;
        }
    }

    public enum LogType { Error = 0, Assert = 1, Warning = 2, Log = 3, Exception = 4 }

    public partial interface ILogger
    {
        bool logEnabled { get; set; }
        LogType filterLogType { get; set; }
    }

    public partial class Logger : ILogger
    {
        public bool logEnabled { get; set; } = true;
        public LogType filterLogType { get; set; } = LogType.Log;
    }

    public static partial class Debug
    {
        // Every message logged, newest last; the host and tests read it.
        public static readonly List<(LogType type, string message)> messages = new List<(LogType, string)>();
        public static bool printToConsole = true;
        public static ILogger unityLogger { get; } = new Logger();
        public static bool isDebugBuild => false;

        static void Write(LogType type, object message, string stackTrace = "")
        {
            // Errors pass whatever the filter, and a filterLogType of Exception lets every type
            // through; Unity's logger then passes only exceptions.
            if (!unityLogger.logEnabled || (type != LogType.Exception && type > unityLogger.filterLogType && type != LogType.Error)) return;
            var text = message?.ToString() ?? "Null";
            lock (messages) messages.Add((type, text));
            if (printToConsole) Console.WriteLine($"[{type}] {text}");
            Application.RaiseLog(text, stackTrace, type);
        }

        public static void Log(object message) => Write(LogType.Log, message);
        public static void LogFormat(string format, params object[] args) => Write(LogType.Log, string.Format(format, args));
        public static void LogWarning(object message) => Write(LogType.Warning, message);
        public static void LogWarningFormat(string format, params object[] args) => Write(LogType.Warning, string.Format(format, args));
        public static void LogError(object message) => Write(LogType.Error, message);
        public static void LogErrorFormat(string format, params object[] args) => Write(LogType.Error, string.Format(format, args));
        public static void LogException(Exception exception) => Write(LogType.Exception, exception.GetType().Name + ": " + exception.Message, exception.StackTrace);
        /// <summary>
        /// The context is ignored here; Unity uses it to point at that object in the editor.
        /// </summary>
        public static void LogException(Exception exception, Object context) => LogException(exception);
    }

    public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, LinuxEditor = 16, WebGLPlayer = 17 }

    public enum ThreadPriority { Low = 0, BelowNormal = 1, Normal = 2, High = 4 }

    public enum NetworkReachability { NotReachable = 0, ReachableViaCarrierDataNetwork = 1, ReachableViaLocalAreaNetwork = 2 }

    public static partial class Application
    {
        public delegate void LowMemoryCallback();
        public delegate void LogCallback(string condition, string stackTrace, LogType type);
        public delegate void AdvertisingIdentifierCallback(string advertisingId, bool trackingEnabled, string errorMsg);

        public static event LogCallback logMessageReceived;
        public static bool isPlaying => true;
        /// <summary>
        /// Fixed values: this stub reports a non-editor, non-mobile WebGL player whatever the real
        /// platform.
        /// </summary>
        public static bool isEditor => false;
        public static bool isMobilePlatform => false;
        public static RuntimePlatform platform => RuntimePlatform.WebGLPlayer;
        public static string persistentDataPath { get; set; } = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "Program", "persistent");
        public static string streamingAssetsPath { get; set; } = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "Program", "StreamingAssets");
        public static int targetFrameRate { get; set; } = -1;
        public static bool runInBackground { get; set; }
        public static ThreadPriority backgroundLoadingPriority { get; set; } = ThreadPriority.Normal;
        // The host may set the reachability.
        public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;

        /// <summary>
        /// Unity closes the application; here only the flag is set for the host to read.
        /// </summary>
        public static void Quit() => PlayerLoop.quitRequested = true;
        // A page opened outside the game: there is no browser here, so it is only logged.
        public static void OpenURL(string url) => Debug.Log("Application.OpenURL: " + url);

        internal static void RaiseLog(string condition, string stackTrace, LogType type) => logMessageReceived?.Invoke(condition, stackTrace, type);
    }
}
