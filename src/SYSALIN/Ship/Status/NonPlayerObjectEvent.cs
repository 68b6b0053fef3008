/*
 * Specialises the generic object effect for environmental objects, matching any object that is not
 * a PlayerControlledShip.
 */
using SYSALIN.Client;
using SYSALIN.Game.SpaceObjects;
using SYSALIN.Network;
using SYSALIN.Space;

namespace SYSALIN.Ship.Status
{
    public class NonPlayerObjectEvent : AbstractObjectEffect<IEnvironmentalObject>
    {
        public override bool DoesObjectMatch(IEnvironmentalObject o)
        {
            return o is not PlayerControlledShip;

        }
    }
}
