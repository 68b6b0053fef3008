using SYSALIN.Space.Worlds;

namespace SYSALIN.Galaxy
{
    /// <summary>
    /// The universe's sectors as the scenario actions pick among them.
    /// </summary>
    public class GalaxyController
    {
        public static GalaxyController Instance { get; } = new GalaxyController();

        /// <summary>
        /// One of the sectors the world has registered, picked at random; null while there is none.
        /// </summary>
        public GameSessionSector GetRandomSectorFromExistingSectorsInUniverse()
        {
            return OrbitManager.Instance.GetRandomSector();
        }
    }
}
