// Stand-in for Unity's profiler API (UnityEngine.Profiling, Unity.Profiling.LowLevel): samples nest; nothing is sent to a profiler. (Unity.Profiling's counters are in stubs/UnityProfiling.)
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
