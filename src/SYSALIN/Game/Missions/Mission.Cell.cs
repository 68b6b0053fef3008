using System;
using SYSALIN.Ship.Modules;

namespace SYSALIN.Game.Missions
{
    /// <summary>
    /// The ship cell a mission takes place in, and the results its behaviours end with.
    /// </summary>
    public partial class Mission
    {
        /// <summary>
        /// The cell the mission's objects were spawned into; null when the mission has none.
        /// </summary>
        [NonSerialized] public Cell cell;

        /// <summary>
        /// Where the mission's carryables are put out; null when the mission has no spawn point.
        /// </summary>
        [NonSerialized] public MissionSpawnPoint spawnPoint;

        /// <summary>
        /// The result the last behaviour ended with.
        /// </summary>
        [NonSerialized] public MissionResult lastBehaviourResult;

        public event Action<MissionResult> BehaviourEnded;

        /// <summary>
        /// A behaviour ended with <paramref name="result"/>: it is kept and announced, and a failing
        /// result ends the whole mission as failed.
        /// </summary>
        public void OnBehaviourEnded(MissionResult result)
        {
            lastBehaviourResult = result;
            BehaviourEnded?.Invoke(result);
            if (result == MissionResult.FAIL || result == MissionResult.Failed)
            {
                ScenarioOwner.GetState<CGScenarioState>().GetMissionManager().EndMission(Id, MissionResult.Failed);
            }
        }
    }
}
