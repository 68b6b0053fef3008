// Stand-in for Unity's low-level profiler calls (Unity.Profiling.LowLevel.Unsafe): inert; markers and counters are the core's.
using System;
using System.Collections.Generic;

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
