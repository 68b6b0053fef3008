using SYSALIN.Network;

namespace SYSALIN.Game.Missions
{
    /// <summary>
    /// Channels of every mission behaviour state: published with the state when it becomes active
    /// (Started) and when it leaves the active phase (Ended).
    /// </summary>
    public static class MissionBehaviourConst
    {
        public static readonly Channel<MissionBehaviourState> Started = new Channel<MissionBehaviourState>();
        public static readonly Channel<MissionBehaviourState> Ended = new Channel<MissionBehaviourState>();
    }
}
