namespace SYSALIN.Game.SpaceObjects.Controllers.ImpulseJumping
{
    public partial class NpcImpulseJumper
    {
        /// <summary>
        /// Takes the command from idle; one that skips the charge goes straight to the jump toward
        /// its goal sector at the next think.
        /// </summary>
        public void AddCommand(ImpulseCommand newCommand)
        {
            SetImpulseCommand(newCommand, StateType.Inactive);
            if (!newCommand.SkipChargeState || _noNPCMover)
                return;

            UpdateGoal();
            if (state.stateType != StateType.MovingToJumpPoint)
                return;

            state.nextSectorTarget = state.goalSector;
            SetState(StateType.Charging);
            state.NextStateEndTimeStamp = 0;
        }
    }
}
