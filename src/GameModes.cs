using System.Collections.Generic;

/// <summary>
/// The game modes known on this machine: the challenge modes the local player can play.
/// </summary>
public static class GameModes
{
    public static readonly List<EGameModeOverride> LocalChallenges = new List<EGameModeOverride>();

    public static IEnumerable<EGameModeOverride> GetAllLocalChallenges() => LocalChallenges;
}
