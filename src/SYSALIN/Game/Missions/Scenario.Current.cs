using UnityEngine;

namespace SYSALIN.Game.Missions
{
    public partial interface Scenario
    {
        /// <summary>
        /// The object that runs the scenario being played; null while none runs.
        /// </summary>
        static MonoBehaviour CurrentScenario { get; set; }
    }
}
