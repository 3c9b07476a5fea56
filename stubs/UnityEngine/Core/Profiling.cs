// Stand-in for Unity's ProfilerRecorder (Unity.Profiling): only the members this project calls. There is
// no profiler behind it, so a recorder never receives a sample and LastValue stays 0.
using System;

namespace Unity.Profiling
{
    public enum ProfilerCategory { Render }

    [Flags]
    public enum ProfilerRecorderOptions { None = 0, WrapAroundWhenCapacityReached = 1 << 3, SumAllSamplesInFrame = 1 << 4 }

    public partial struct ProfilerRecorder : IDisposable
    {
        public static ProfilerRecorder StartNew(ProfilerCategory category, string statName, int capacity = 1, ProfilerRecorderOptions options = ProfilerRecorderOptions.None) => default;
        public long LastValue => 0;
        public void Dispose() { }
    }
}
