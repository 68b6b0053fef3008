namespace SYSALIN.Game.SpaceObjects.Controllers.Scout
{
    /// <summary>
    /// The ship the scout flies.
    /// </summary>
    public partial class ScoutController
    {
        public SYSALIN.Space.SpaceObjects.ISpaceCraft ThisShip => OrbitObject;
    }
}
