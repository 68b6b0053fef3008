using System;

/// <summary>
/// GameSession's notices of the players' ship entering and leaving a sector.
/// </summary>
public partial class GameSession
{
    public event Action<GameSessionSector> onSectorEntered;

    public event Action<GameSessionSector> onSectorLeft;

    public void SectorEntered(GameSessionSector sector) => onSectorEntered?.Invoke(sector);

    public void SectorLeft(GameSessionSector sector) => onSectorLeft?.Invoke(sector);
}
