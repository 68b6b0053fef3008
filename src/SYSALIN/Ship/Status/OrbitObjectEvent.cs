/*
 * Gives the base orbit-object event a predicate that is true for every object it is passed.
 */
using SYSALIN.Game.Player;
using SYSALIN.Game.SpaceObjects;
using SYSALIN.Space.SpaceObjects;
using UnityEngine;

namespace SYSALIN.Ship.Status
{
    public class OrbitObjectEvent : AbstractOrbitObjectEvent<IOrbitObject>
    {
        public OrbitObjectEvent() : base(orbitObject => true) { }
    }
}
