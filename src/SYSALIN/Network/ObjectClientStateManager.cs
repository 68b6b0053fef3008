using System;
using SYSALIN.Game;
using SYSALIN.Game.SpaceObjects;
using SYSALIN.Ship.Object;

namespace SYSALIN
{
    /// <summary>
    /// Client-side notices about the local player's lifeform and the drones targeting the
    /// player's ship, for the audio effects that follow them.
    /// </summary>
    public static class ObjectClientStateManager
    {
        public static event Action<ILifeform, float> LocalLifeformIrradiationHandler;
        public static event Action<ILifeform, LifeState, DeathCause> LocalLifeformDeathHandler;
        public static event Action<IDrone, SYSALIN.Game.Player.Player> OnPlayerControlledShipDroneTargetChanged;
    }
}
