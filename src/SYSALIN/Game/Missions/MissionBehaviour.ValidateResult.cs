namespace SYSALIN.Game.Missions
{
    public abstract partial class MissionBehaviour
    {
        /// <summary>
        /// When the condition holds, the instigator brings the behaviour out with the given
        /// result (Completed or Failed); returns the condition.
        /// </summary>
        public bool Validate(MissionResultFlags result, bool condition)
        {
            if (!condition || !IsInstigator())
            {
                return condition;
            }

            if (result.HasFlag(MissionResultFlags.Completed))
            {
                RPCState = MissionPhase.Completed;
            }
            else if (result.HasFlag(MissionResultFlags.Failed))
            {
                RPCState = MissionPhase.Failed;
            }
            return condition;
        }
    }
}
