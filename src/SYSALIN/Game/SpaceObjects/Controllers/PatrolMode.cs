/*
 * Starts at OrbitObject = 1, so value 0 has no name.
 */
namespace SYSALIN.Game.SpaceObjects.Controllers
{
    public enum PatrolMode
    {
        OrbitObject = 1,
        AroundPoint = 2,
        OrbitObjectCircle,
        RandomSectorPosition
    }
}
