using Code.Gameplay;

namespace SYSALIN.Game
{
    /// <summary>
    /// Where the game stands now, as the scenario criteria read it.
    /// </summary>
    public static class InGameManager
    {
        /// <summary>
        /// The solar system of the sector the client is in; null outside a sector.
        /// </summary>
        public static SolarSystem CurrentSystem => GameSessionSector.ClientSector?.Definition?.ParentSolarSystem;
    }
}
