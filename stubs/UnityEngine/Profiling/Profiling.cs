// Stand-in for the Unity engine (UnityEngine.Profiling, Unity.Profiling): the profiler API, inert (samples and counters are not recorded).
using System;

namespace UnityEngine.Profiling
{
    /// <summary>Profiler samples (inert).</summary>
    public static class Profiler
    {
        public static bool enabled { get; set; }
        public static bool supported => false;

        public static void BeginSample(string name) { }
        public static void BeginSample(string name, Object targetObject) { }
        public static void EndSample() { }
        public static void BeginThreadProfiling(string threadGroupName, string threadName) { }
        public static void EndThreadProfiling() { }
        public static long GetTotalAllocatedMemoryLong() { return GC.GetTotalMemory(false); }
        public static long GetTotalReservedMemoryLong() { return GC.GetTotalMemory(false); }
        public static long GetMonoUsedSizeLong() { return GC.GetTotalMemory(false); }
        public static long GetMonoHeapSizeLong() { return GC.GetTotalMemory(false); }
        public static long GetRuntimeMemorySizeLong(Object o) { return 0; }
    }

    /// <summary>A named sampler (inert).</summary>
    public class CustomSampler
    {
        private CustomSampler()
        {
        }

        public static CustomSampler Create(string name, bool collectGpuData = false) { return new CustomSampler(); }
        public void Begin() { }
        public void Begin(Object targetObject) { }
        public void End() { }
    }
}

namespace Unity.Profiling.LowLevel
{
    /// <summary>Options of a profiler marker.</summary>
    [Flags]
    public enum MarkerFlags : ushort
    {
        Default = 0,
        Script = 2,
        ScriptInvoke = 32,
        ScriptDeepProfiler = 64
    }
}

namespace Unity.Profiling
{
    using Unity.Profiling.LowLevel;

    /// <summary>A named profiler marker (inert).</summary>
    public struct ProfilerMarker
    {
        /// <summary>Ends the sample when disposed.</summary>
        public struct AutoScope : IDisposable
        {
            public void Dispose() { }
        }

        public ProfilerMarker(string name) { }
        public ProfilerMarker(string name, MarkerFlags flags) { }

        public IntPtr Handle => IntPtr.Zero;

        public void Begin() { }
        public void Begin(UnityEngine.Object contextUnityObject) { }
        public void End() { }
        public AutoScope Auto() { return default(AutoScope); }
    }

    /// <summary>A counter value that resets each frame; keeps its value.</summary>
    public class ProfilerCounterValue<T> where T : unmanaged
    {
        public ProfilerCounterValue(string name) { }
        public T Value { get; set; }
    }

    /// <summary>Options of a ProfilerRecorder.</summary>
    [Flags]
    public enum ProfilerRecorderOptions
    {
        None = 0,
        StartImmediately = 1,
        KeepAliveDuringDomainReload = 2,
        CollectOnlyOnCurrentThread = 4,
        WrapAroundWhenCapacityReached = 8,
        SumAllSamplesInFrame = 16,
        GpuRecorder = 64,
        Default = 24
    }

    /// <summary>Reads a profiler counter: nothing is recorded here, so values are 0 and Valid is false.</summary>
    public struct ProfilerRecorder : IDisposable
    {
        public ProfilerRecorder(string statName, int capacity = 1, ProfilerRecorderOptions options = ProfilerRecorderOptions.Default) { }

        public static ProfilerRecorder StartNew(string statName, int capacity = 1, ProfilerRecorderOptions options = ProfilerRecorderOptions.Default)
        {
            return new ProfilerRecorder(statName, capacity, options);
        }

        public bool Valid => false;
        public bool IsRunning => false;
        public long CurrentValue => 0;
        public double CurrentValueAsDouble => 0;
        public long LastValue => 0;
        public double LastValueAsDouble => 0;
        public int Count => 0;
        public int Capacity => 0;

        public void Start() { }
        public void Stop() { }
        public void Reset() { }
        public void Dispose() { }
    }
}
