using SYSALIN.Space;

namespace SYSALIN.Game.SpaceObjects.Controllers
{
    /// <summary>
    /// The origin object of a star system on the star map, with the piece that guards the star
    /// when the system has no star guard of its own.
    /// </summary>
    public class StarMapController : OrbitObject
    {
        public OrbitObject starGuardPiece;
    }
}
