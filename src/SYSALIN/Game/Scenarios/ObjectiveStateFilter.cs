/*
 * Flags for matching objective states: each of the five base states owns one bit, so one filter
 * covers several, e.g. Ended is Completed plus Failed, 8 + 16 = 24.
 */
using System;

namespace SYSALIN.Game.Scenarios
{
    [Serializable]
    [Flags]
    public enum ObjectiveStateFilter
    {
        None = 0,
        Inactive = 1 << 0,
        Available = 1 << 1,
        Started = 1 << 2,
        Completed = 1 << 3,
        Failed = 1 << 4,
        Ended = Completed | Failed,
        All = Inactive | Available | Started | Completed | Failed,
        /// <summary>
        /// Bits 5 to 8 lie outside All, so All (value 31) includes none of NotStarted, Ongoing,
        /// Waiting or Abandoned.
        /// </summary>
        NotStarted = 1 << 5,
        Ongoing = 1 << 6,
        Waiting = 1 << 7,
        Abandoned = 1 << 8,
        OngoingAndAbandoned = Ongoing | Abandoned,
        NotStartedAndAbandoned = NotStarted | Abandoned,
        WaitingOrAbandoned = Waiting | Abandoned,
        OngoingAndCompleted = Ongoing | Completed,
        NotStartedAndCompleted = NotStarted | Completed,
        WaitingOrCompleted = Waiting | Completed,
        WaitingOrOngoing = Waiting | Ongoing,
        WaitingOrNotStarted = Waiting | NotStarted,
    }
}
