using System;
using System.IO;

/// <summary>
/// The process's own outputs.
/// </summary>
public static class SystemUtils
{
    /// <summary>
    /// The process's standard output.
    /// </summary>
    public static TextWriter TheOutput => Console.Out;
}
