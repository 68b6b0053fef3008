using System;
using UnityEngine;

/// <summary>
/// The start: does the engine's part and no more. It creates what the scenes hold, with the project's
/// real classes, and runs the stand-in engine's frame loop.
/// </summary>
public static class Program
{
    public static int Main(string[] args)
    {
        Console.WriteLine("example: starting");
        Engine.RunFrames(10);
        Console.WriteLine($"example: ran {Engine.FrameIndex} frames");
        return 0;
    }
}
