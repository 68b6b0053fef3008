using System;
using SYSALIN.Game.SpaceObjects;

public static partial class EventBus
{
    /// <summary>
    /// Raised with the object and its sector whenever an object in space is destroyed.
    /// </summary>
    public static event Action<IOrbitObject, GameSessionSector> OnSpaceObjectDestroyed;

    public static void RaiseSpaceObjectDestroyed(IOrbitObject orbitObject, GameSessionSector sector)
    {
        OnSpaceObjectDestroyed?.Invoke(orbitObject, sector);
    }
}
