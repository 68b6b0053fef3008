using System;

/// <summary>
/// Which sector of the session holds the active boss; listeners hear when it changes.
/// </summary>
public static class BossManager
{
    public static event Action<GameSessionSector> ActiveBossSectorChanged;

    public static GameSessionSector _activeBossSector;

    public static GameSessionSector ActiveBossSector
    {
        get => _activeBossSector;
        set
        {
            if (_activeBossSector == value)
                return;
            _activeBossSector = value;
            ActiveBossSectorChanged?.Invoke(value);
        }
    }
}
