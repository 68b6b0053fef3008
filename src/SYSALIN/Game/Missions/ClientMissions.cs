using System.Collections.Generic;

namespace SYSALIN.Game.Missions
{
    /// <summary>
    /// The state of each mission on this client (offered, accepted, declined, won or failed) and
    /// the missions whose reward was given here.
    /// </summary>
    public class ClientMissions
    {
        public readonly Dictionary<Mission, MissionResult> states = new Dictionary<Mission, MissionResult>();

        public readonly List<Mission> rewardedMissions = new List<Mission>();

        /// <summary>
        /// The mission's state here; the mission's own state until this client changed it.
        /// </summary>
        public MissionResult GetCurrentStateOfMission(Mission mission)
        {
            if (mission == null)
                return MissionResult.Available;
            return states.TryGetValue(mission, out var state) ? state : mission.CurrentState.Value;
        }

        public void SetState(Mission mission, MissionResult state)
        {
            if (mission == null)
                return;
            states[mission] = state;
            mission.CurrentState.Value = state;
        }

        /// <summary>
        /// Accepts the mission and starts it.
        /// </summary>
        public void StartMission(Mission mission)
        {
            SetState(mission, MissionResult.Accepted);
            mission?.StartMission();
        }

        public void DeclineMissions(Mission mission) => SetState(mission, MissionResult.Declined);

        public void SuccedMission(Mission mission) => SetState(mission, MissionResult.Success);

        public void FailMission(Mission mission) => SetState(mission, MissionResult.Failed);

        public void GiveMissionRewardLocally(Mission mission)
        {
            if (mission != null && !rewardedMissions.Contains(mission))
                rewardedMissions.Add(mission);
        }
    }
}
