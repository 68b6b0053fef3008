namespace SYSALIN.Game.SpaceObjects.Controllers.Scout
{
    /// <summary>
    /// The ship the scout flies.
    /// </summary>
    public partial class ScoutController
    {
        public Space.SpaceCraft ThisShip => OrbitObject;
    }
}
