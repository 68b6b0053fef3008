using System;
using System.Collections;

/// <summary>
/// Generates missions from a seed: the seed last used, and a notice of each generation.
/// </summary>
public static class MissionGenerator
{
    public static int LastSeed { get; private set; }

    public static event Action<int> MissionGenerated;

    public static IEnumerator GenerateMissionAndWait(int seed)
    {
        LastSeed = seed;
        UnityEngine.Random.InitState(seed);
        MissionGenerated?.Invoke(seed);
        yield break;
    }
}
