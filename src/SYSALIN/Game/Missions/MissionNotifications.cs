using System.Collections.Generic;
using UnityEngine;

namespace SYSALIN.Game.Missions
{
    /// <summary>
    /// The mission notices shown to the player: which mission, how it stands, and for how long.
    /// </summary>
    public class MissionNotifications
    {
        /// <summary>
        /// One notice shown.
        /// </summary>
        public struct Notice
        {
            public Mission Mission;
            public MissionResult Result;
            public float Duration;
        }

        public readonly List<Notice> shown = new List<Notice>();

        public void ShowMissionNotification(Mission mission, MissionResult result, float duration)
        {
            shown.Add(new Notice { Mission = mission, Result = result, Duration = duration });
            Debug.Log($"Mission {(mission != null ? mission.Id.ToString() : "?")}: {result}");
        }
    }
}
