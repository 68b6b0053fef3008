namespace SYSALIN.Game.Missions
{
    /// <summary>
    /// The owning mission as objectives name it, and whether the objective has finished its part.
    /// </summary>
    public abstract partial class MissionBehaviour
    {
        /// <summary>
        /// The mission this behaviour runs in.
        /// </summary>
        public Mission parentMission => OwnerMission;

        /// <summary>
        /// Set by an objective once it has ended with a result; a later change can then undo it.
        /// </summary>
        [System.NonSerialized] public bool IsMissionComplete;
    }
}
