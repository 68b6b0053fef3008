/*
 * An OrbitObject subclass that adds no members of its own.
 */
using SYSALIN.Space;

namespace SYSALIN.Game.SpaceObjects
{
    public class AbstractPointOfInterest : OrbitObject
    {
    }
}
