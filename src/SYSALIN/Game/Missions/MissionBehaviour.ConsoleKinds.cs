using System;

namespace SYSALIN.Game.Missions
{
    public abstract partial class MissionBehaviour
    {
        /// <summary>
        /// What kind of behaviour this is, as the console's mission commands pick them.
        /// </summary>
        public Behaviour type;

        public enum Behaviour
        {
            Other,
            FlyToPoint,
            InteractionEvent,
            WaitDuration
        }
    }

    /// <summary>
    /// A behaviour that completes when its interaction event is triggered.
    /// </summary>
    public class MissionInteractionEventTask : MissionBehaviour
    {
        public string neededEvent;

        public MissionInteractionEventTask()
        {
            type = Behaviour.InteractionEvent;
        }

        public void TriggerEvent(string source) => Complete();
    }

    /// <summary>
    /// A behaviour that completes once its completion time has passed.
    /// </summary>
    public class MissionWaitForTimeDurationTask : MissionBehaviour
    {
        public DateTime completionTime;

        public MissionWaitForTimeDurationTask()
        {
            type = Behaviour.WaitDuration;
        }

        public bool CheckElapsed()
        {
            if (DateTime.Now >= completionTime && !IsComplete)
            {
                Complete();
            }
            return IsComplete;
        }
    }

    public partial class Mission
    {
        public enum MissionStatus
        {
            Active,
            Successful,
            Failed
        }

        public enum MissionProgress
        {
            InProgress,
            Complete
        }
    }
}
