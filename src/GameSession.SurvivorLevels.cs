using System;
using Unity.Mathematics;

/// <summary>
/// GameSession as the survivor quest drives it: the sector entries it follows, and the NPC level
/// ranges (min in x, max in y) that override the sectors' own.
/// </summary>
public partial class GameSession
{
    /// <summary>
    /// Raised with the sector each time the players enter one, as the sector controller reports it.
    /// </summary>
    public event Action<GameSessionSector> OnSectorEntered
    {
        add => SectorController.OnSectorEntered += value;
        remove => SectorController.OnSectorEntered -= value;
    }

    public int2 NpcSectorSpawnLevelOverride;

    public int2 NpcSectorLevelOverride;
}
