/*
 * Mission outcomes and offer states; Accepted is 0, the default, FAIL last at 9.
 */
using System;

namespace SYSALIN.Game.Missions
{
    [Serializable]
    public enum MissionResult
    {
        Accepted,
        Cancelled,
        Completed,
        Failed,
        Available,
        Declined,
        Discussed,
        Success,
        PASS,
        FAIL
    }
}
