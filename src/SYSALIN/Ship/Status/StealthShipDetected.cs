/*
 * Gives the base event a predicate that holds only for spacecraft whose IsStealth is true.
 */
using SYSALIN.Game.Player;
using SYSALIN.Game.SpaceObjects;
using SYSALIN.Space.SpaceObjects;
using UnityEngine;

namespace SYSALIN.Ship.Status
{
    public class StealthShipDetected : AbstractOrbitObjectEvent<ISpaceCraft>
    {
        public StealthShipDetected() : base(ship => ship.IsStealth) { }
    }
}
