using SYSALIN.Game.Missions;

namespace SYSALIN.Game.SpaceObjects
{
    /// <summary>
    /// A point of interest being mined, with the mission that goes with it.
    /// </summary>
    public class MinedPOI : AbstractPointOfInterest
    {
        public Mission mission;
    }
}
