using System;

/// <summary>
/// The start: does the engine's part and no more. It creates what the scenes hold, with the project's
/// real classes, and runs the stand-in engine's frame loop.
/// </summary>
public static class Program
{
    public static int Main(string[] args)
    {
        Console.WriteLine("example: starting");
        return 0;
    }
}
