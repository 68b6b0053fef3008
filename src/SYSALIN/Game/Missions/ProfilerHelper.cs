using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace SYSALIN.Game.Missions
{
    /// <summary>
    /// Timed steps of the mission code: a step measures from its start to its disposal, when
    /// profiling is on.
    /// </summary>
    public static class ProfilerHelper
    {
        /// <summary>
        /// Every step measured: its name and milliseconds.
        /// </summary>
        public static readonly List<KeyValuePair<string, double>> Samples = new List<KeyValuePair<string, double>>();

        public static Step DeepProfileBegin(bool enabled, string name)
        {
            return new Step(enabled, name);
        }
    }

    /// <summary>
    /// One measured step; disposing it records its time.
    /// </summary>
    public struct Step : IDisposable
    {
        public readonly bool Enabled;
        public readonly string Name;
        public readonly Stopwatch Watch;

        public Step(bool enabled, string name)
        {
            Enabled = enabled;
            Name = name;
            Watch = enabled ? Stopwatch.StartNew() : null;
        }

        public void Dispose()
        {
            if (Enabled && Watch != null)
            {
                Watch.Stop();
                ProfilerHelper.Samples.Add(new KeyValuePair<string, double>(Name, Watch.Elapsed.TotalMilliseconds));
            }
        }
    }
}
