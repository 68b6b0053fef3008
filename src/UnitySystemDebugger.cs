using System.Collections.Generic;
using System.IO;

/// <summary>
/// The debug outputs of running systems: each source adds where its debug text goes and is
/// removed when it goes away.
/// </summary>
public static class UnitySystemDebugger
{
    /// <summary>
    /// One registered output: where the text goes, whether it is on, and whose it is.
    /// </summary>
    public class DebugOutput
    {
        public TextWriter Output;
        public bool Enabled;
        public object Source;
    }

    public static readonly List<DebugOutput> Outputs = new List<DebugOutput>();

    public static void AddDebugOutput(TextWriter output, bool enabled, object source)
    {
        Outputs.Add(new DebugOutput { Output = output, Enabled = enabled, Source = source });
    }

    public static void Remove(object source)
    {
        Outputs.RemoveAll(o => o.Source == source);
    }
}
