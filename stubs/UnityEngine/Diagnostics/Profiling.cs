// Stand-in for Unity's profiler API (UnityEngine.Profiling, Unity.Profiling): samples nest and counters keep their last value; nothing is sent to a profiler.
using System;
using System.Collections.Generic;

namespace UnityEngine.Profiling
{
    /// <summary>Profiler samples: Begin/End pairs are tracked so that unbalanced ends can be seen.</summary>
    public static class Profiler
    {
        [ThreadStatic]
        private static Stack<string> _samples;

        private static Stack<string> Samples => _samples ?? (_samples = new Stack<string>());

        public static bool enabled { get; set; }
        public static bool supported => false;
        public static int SampleDepth => Samples.Count;
        public static void BeginSample(string name) => Samples.Push(name);
        public static void BeginSample(string name, Object targetObject) => Samples.Push(name);

        public static void EndSample()
        {
            if (Samples.Count > 0) Samples.Pop();
        }

        public static void BeginThreadProfiling(string threadGroupName, string threadName) { }
        public static void EndThreadProfiling() { }
        public static long GetTotalAllocatedMemoryLong() => GC.GetTotalMemory(false);
        public static long GetTotalReservedMemoryLong() => GC.GetTotalMemory(false);
        public static long GetMonoUsedSizeLong() => GC.GetTotalMemory(false);
        public static long GetMonoHeapSizeLong() => GC.GetTotalMemory(false);
        public static long GetRuntimeMemorySizeLong(Object o) => 0;
    }

    public sealed class CustomSampler
    {
        private CustomSampler(string name) { this.name = name; }
        public string name { get; }
        public static CustomSampler Create(string name, bool collectGpuData = false) => new CustomSampler(name);
        public void Begin() => Profiler.BeginSample(name);
        public void Begin(Object targetObject) => Profiler.BeginSample(name);
        public void End() => Profiler.EndSample();
    }
}

namespace Unity.Profiling
{
    /// <summary>A profiler category (a name).</summary>
    public readonly struct ProfilerCategory
    {
        public ProfilerCategory(string categoryName)
        {
            Name = categoryName;
        }

        public string Name { get; }
        public static ProfilerCategory Render => new ProfilerCategory("Render");
        public static ProfilerCategory Scripts => new ProfilerCategory("Scripts");
        public static ProfilerCategory Gui => new ProfilerCategory("GUI");
        public static ProfilerCategory Physics => new ProfilerCategory("Physics");
        public static ProfilerCategory Animation => new ProfilerCategory("Animation");
        public static ProfilerCategory Ai => new ProfilerCategory("AI");
        public static ProfilerCategory Audio => new ProfilerCategory("Audio");
        public static ProfilerCategory Video => new ProfilerCategory("Video");
        public static ProfilerCategory Particles => new ProfilerCategory("Particles");
        public static ProfilerCategory Lighting => new ProfilerCategory("Lighting");
        public static ProfilerCategory Network => new ProfilerCategory("Network");
        public static ProfilerCategory Loading => new ProfilerCategory("Loading");
        public static ProfilerCategory Memory => new ProfilerCategory("Memory");
        public static ProfilerCategory Internal => new ProfilerCategory("Internal");
        public override string ToString() => Name;
    }

    public enum ProfilerMarkerDataUnit : byte { Undefined = 0, TimeNanoseconds = 1, Bytes = 2, Count = 3, Percent = 4, FrequencyHz = 5 }

    [Flags]
    public enum ProfilerCounterOptions : ushort { None = 0, FlushOnEndOfFrame = 2, ResetToZeroOnFlush = 4 }

    /// <summary>A named marker; Begin/End go to the sample stack.</summary>
    public readonly struct ProfilerMarker
    {
        private readonly string _name;

        public ProfilerMarker(string name)
        {
            _name = name;
        }

        public ProfilerMarker(ProfilerCategory category, string name)
        {
            _name = name;
        }

        public void Begin() => UnityEngine.Profiling.Profiler.BeginSample(_name);
        public void Begin(UnityEngine.Object contextUnityObject) => UnityEngine.Profiling.Profiler.BeginSample(_name);
        public void End() => UnityEngine.Profiling.Profiler.EndSample();

        public AutoScope Auto()
        {
            Begin();
            return new AutoScope(true);
        }

        public readonly struct AutoScope : IDisposable
        {
            private readonly bool _active;
            internal AutoScope(bool active) { _active = active; }

            public void Dispose()
            {
                if (_active) UnityEngine.Profiling.Profiler.EndSample();
            }
        }
    }

    /// <summary>A counter that keeps the last sampled value.</summary>
    public class ProfilerCounter<T> where T : unmanaged
    {
        public ProfilerCounter(ProfilerCategory category, string name, ProfilerMarkerDataUnit dataUnit)
        {
            Category = category;
            Name = name;
            DataUnit = dataUnit;
        }

        public ProfilerCategory Category { get; }
        public string Name { get; }
        public ProfilerMarkerDataUnit DataUnit { get; }
        public T LastValue { get; private set; }
        public void Sample(T value) => LastValue = value;
    }

    /// <summary>A counter value set by the code.</summary>
    public class ProfilerCounterValue<T> where T : unmanaged
    {
        public ProfilerCounterValue(string name) { Name = name; }
        public ProfilerCounterValue(ProfilerCategory category, string name, ProfilerMarkerDataUnit dataUnit) { Name = name; }
        public ProfilerCounterValue(ProfilerCategory category, string name, ProfilerMarkerDataUnit dataUnit, ProfilerCounterOptions counterOptions) { Name = name; }
        public string Name { get; }
        public T Value { get; set; }
    }
}

namespace Unity.Profiling.LowLevel
{
    [Flags]
    public enum MarkerFlags : ushort { Default = 0, Script = 2, Counter = 128 }
}

namespace Unity.Profiling.LowLevel.Unsafe
{
    /// <summary>Low-level marker calls; inert.</summary>
    public static class ProfilerUnsafeUtility
    {
        public const ushort CategoryRender = 0;
        public const ushort CategoryScripts = 1;
        public static IntPtr CreateMarker(string name, ushort categoryId, LowLevel.MarkerFlags flags, int metadataCount) => IntPtr.Zero;
        public static void BeginSample(IntPtr markerPtr) { }
        public static void EndSample(IntPtr markerPtr) { }
    }
}
