using System;

namespace SYSALIN.Game.Missions
{
    /// <summary>
    /// Raid objective: the targets are defended by an alarm that, once triggered, stays on until
    /// its deactivation timer runs out.
    /// </summary>
    [Serializable]
    public class MissionRaidBC : MissionBehaviour
    {
        /// <summary>
        /// The raid's alarm and the time left before it switches off.
        /// </summary>
        [Serializable]
        public class RaidAlarm
        {
            public float alarmDeactivationTimer;
        }

        public bool hasAlarmTriggered;

        public RaidAlarm alarm = new RaidAlarm();
    }
}
