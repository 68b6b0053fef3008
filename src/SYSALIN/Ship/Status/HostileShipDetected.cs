/*
 * Ship status event asset that gives its base a predicate true only when a local player ship
 * exists and the given craft is hostile to it. The null test runs first, so with no local ship the
 * result is false without calling IsHostile.
 */
using SYSALIN.Game.Player;
using SYSALIN.Game.SpaceObjects;
using SYSALIN.Space.SpaceObjects;
using UnityEngine;

namespace SYSALIN.Ship.Status
{
    [CreateAssetMenu(menuName = "ScriptableObjects/ShipStatusEvents/HostileShipsDetectedEvent",
        fileName = "HostileShipsDetectedEvent", order = 10)]
    public class HostileShipDetected : AbstractOrbitObjectEvent<ISpaceCraft>
    {
        public HostileShipDetected() : base(ship => SYSALIN.Space.PlayerControlledShip.LocalPlayerShip != null
            && ship.IsHostile(SYSALIN.Space.PlayerControlledShip.LocalPlayerShip)) { }

    }
}
