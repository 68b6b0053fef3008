using System;

/// <summary>
/// The sector the local game is in: entering one and leaving it are told to every listener.
/// </summary>
public static class SectorController
{
    /// <summary>
    /// The sector entered last; null while between sectors.
    /// </summary>
    public static GameSessionSector CurrentSector { get; private set; }

    public static event Action<GameSessionSector> OnSectorEntered;

    public static event Action<GameSessionSector> OnSectorExited;

    /// <summary>
    /// Enters the sector, leaving the current one first.
    /// </summary>
    public static void EnterSector(GameSessionSector sector)
    {
        if (CurrentSector == sector)
        {
            return;
        }
        ExitSector();
        CurrentSector = sector;
        if (sector != null)
        {
            OnSectorEntered?.Invoke(sector);
        }
    }

    /// <summary>
    /// Leaves the current sector, if any.
    /// </summary>
    public static void ExitSector()
    {
        var sector = CurrentSector;
        if (sector == null)
        {
            return;
        }
        CurrentSector = null;
        OnSectorExited?.Invoke(sector);
    }
}
