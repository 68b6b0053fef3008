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
        /// <summary>
        /// All four memory queries return GC.GetTotalMemory, the managed heap size, so reserved
        /// equals allocated here; Unity reports its own allocator's figures for these.
        /// </summary>
        public static long GetTotalAllocatedMemoryLong() { return GC.GetTotalMemory(false); }
        public static long GetTotalReservedMemoryLong() { return GC.GetTotalMemory(false); }
        public static long GetMonoUsedSizeLong() { return GC.GetTotalMemory(false); }
        public static long GetMonoHeapSizeLong() { return GC.GetTotalMemory(false); }
        /// <summary>
        /// This always returns 0 for any object, where Unity reports the object's native memory
        /// size in development builds.
        /// </summary>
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

namespace Unity.Profiling
{
    /// <summary>Profiler categories.</summary>
    public readonly struct ProfilerCategory
    {
        private readonly ushort m_Id;

        public ProfilerCategory(string categoryName)
        {
            m_Id = (ushort)(categoryName?.GetHashCode() ?? 0);
            Name = categoryName;
        }

        private ProfilerCategory(ushort id, string name)
        {
            m_Id = id;
            Name = name;
        }

        public string Name { get; }

        public static ProfilerCategory Render => new ProfilerCategory(0, "Render");
        public static ProfilerCategory Scripts => new ProfilerCategory(1, "Scripts");
        public static ProfilerCategory Gui => new ProfilerCategory(2, "GUI");
        public static ProfilerCategory Physics => new ProfilerCategory(3, "Physics");
        public static ProfilerCategory Animation => new ProfilerCategory(4, "Animation");
        public static ProfilerCategory Ai => new ProfilerCategory(5, "AI");
        public static ProfilerCategory Audio => new ProfilerCategory(6, "Audio");
        public static ProfilerCategory Video => new ProfilerCategory(7, "Video");
        public static ProfilerCategory Particles => new ProfilerCategory(8, "Particles");
        public static ProfilerCategory Lighting => new ProfilerCategory(9, "Lighting");
        public static ProfilerCategory Network => new ProfilerCategory(10, "Network");
        public static ProfilerCategory Loading => new ProfilerCategory(11, "Loading");
        public static ProfilerCategory Vr => new ProfilerCategory(12, "VR");
        public static ProfilerCategory Input => new ProfilerCategory(13, "Input");
        public static ProfilerCategory Memory => new ProfilerCategory(14, "Memory");
        public static ProfilerCategory VirtualTexturing => new ProfilerCategory(15, "Virtual Texturing");
        public static ProfilerCategory FileIO => new ProfilerCategory(16, "File IO");
        public static ProfilerCategory Internal => new ProfilerCategory(17, "Internal");

        public override string ToString() { return Name; }
        public static implicit operator ushort(ProfilerCategory category) { return category.m_Id; }
    }

    /// <summary>Unit of a profiler counter's data.</summary>
    public enum ProfilerMarkerDataUnit : byte
    {
        Undefined = 0,
        TimeNanoseconds = 1,
        Bytes = 2,
        Count = 3,
        Percent = 4,
        FrequencyHz = 5
    }

    /// <summary>A named profiler marker (inert).</summary>
    public struct ProfilerMarker
    {
        /// <summary>Ends the sample when disposed.</summary>
        public struct AutoScope : IDisposable
        {
            public void Dispose() { }
        }

        public ProfilerMarker(string name) { }
        public ProfilerMarker(ProfilerCategory category, string name) { }

        public IntPtr Handle => IntPtr.Zero;

        public void Begin() { }
        public void Begin(UnityEngine.Object contextUnityObject) { }
        public void End() { }
        public AutoScope Auto() { return default(AutoScope); }
    }

    /// <summary>A counter shown in the profiler; keeps the last value sampled.</summary>
    public struct ProfilerCounter<T> where T : unmanaged
    {
        private T m_Value;

        public ProfilerCounter(ProfilerCategory category, string name, ProfilerMarkerDataUnit dataUnit)
        {
            m_Value = default(T);
        }

        public void Sample(T value)
        {
            m_Value = value;
        }
    }

    /// <summary>A counter value that resets each frame; keeps its value.</summary>
    public class ProfilerCounterValue<T> where T : unmanaged
    {
        public ProfilerCounterValue(string name) { }
        public ProfilerCounterValue(ProfilerCategory category, string name, ProfilerMarkerDataUnit dataUnit) { }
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
        public ProfilerRecorder(ProfilerCategory category, string statName, int capacity = 1, ProfilerRecorderOptions options = ProfilerRecorderOptions.Default) { }

        public static ProfilerRecorder StartNew(ProfilerCategory category, string statName, int capacity = 1, ProfilerRecorderOptions options = ProfilerRecorderOptions.Default)
        {
            return new ProfilerRecorder(category, statName, capacity, options);
        }

        public bool Valid => false;
        public bool IsRunning => false;
        public long CurrentValue => 0;
        public double CurrentValueAsDouble => 0;
        public long LastValue => 0;
        public double LastValueAsDouble => 0;
        public int Count => 0;
        public int Capacity => 0;
        public ProfilerMarkerDataUnit UnitType => ProfilerMarkerDataUnit.Undefined;

        public void Start() { }
        public void Stop() { }
        public void Reset() { }
        public void Dispose() { }
    }
}
