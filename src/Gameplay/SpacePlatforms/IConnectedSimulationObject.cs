using UnityEngine;

namespace Gameplay.SpacePlatforms
{
    /// <summary>
    /// Object that is connected to an object that is simulated in a simulation scene.
    /// </summary>
    public interface IConnectedSimulationObject
    {
        /// <summary>
        /// Settable link to the simulated counterpart; it may be reassigned at any time.
        /// </summary>
        GameObject ConnectedObject { get; set; }
    }
}
