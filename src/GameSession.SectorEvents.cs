using System;

/// <summary>
/// GameSession's notices of the players' ship entering and leaving a sector, as the sector
/// controller reports them.
/// </summary>
public partial class GameSession
{
    public event Action<GameSessionSector> onSectorEntered
    {
        add => SectorController.OnSectorEntered += value;
        remove => SectorController.OnSectorEntered -= value;
    }

    public event Action<GameSessionSector> onSectorLeft
    {
        add => SectorController.OnSectorExited += value;
        remove => SectorController.OnSectorExited -= value;
    }

    public void SectorEntered(GameSessionSector sector) => SectorController.EnterSector(sector);

    public void SectorLeft(GameSessionSector sector) => SectorController.ExitSector();
}
