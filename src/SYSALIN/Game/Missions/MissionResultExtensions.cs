/*
 * Extension helpers for mission results. One tests a result's flags against a target set. The
 * other maps a MissionResultFlags value to a WEBTYPES string for analytics.
 */
using Photon.Utilities;

namespace SYSALIN.Game.Missions
{
    public static class MissionResultExtensions
    {
        public static bool IsValidMissionResult(this MissionResult missionResult, MissionResultFlags targetState)
        {
            return missionResult.flags.HasUnion(targetState);
        }

        /// <summary>
        /// Matches only single exact values. A combination such as Completed | Timeout falls to the
        /// default and returns "UNKNOWN".
        /// </summary>
        public static string ToReadableString(this MissionResultFlags missionResultFlags)
        {
            // To be sent to analytics pass
            switch (missionResultFlags)
            {
                case MissionResultFlags.Completed: return WEBTYPES.COMPLETED;
                case MissionResultFlags.Failed: return WEBTYPES.FAILED;
                case MissionResultFlags.OutOfBounds: return WEBTYPES.OUTOFBOUNDS;
                case MissionResultFlags.Killed: return WEBTYPES.KILLED;
                case MissionResultFlags.Left: return WEBTYPES.LEFT;
                case MissionResultFlags.Destroyed: return WEBTYPES.DESTROYED;
                case MissionResultFlags.Started: return WEBTYPES.STARTED;
                case MissionResultFlags.Exited: return WEBTYPES.EXITED;
                case MissionResultFlags.Timeout: return WEBTYPES.TIMEOUT;
                default: return "UNKNOWN";
            }
        }
    }
}
