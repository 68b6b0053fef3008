namespace SYSALIN.Space
{
    /// <summary>
    /// The phases of a craft's impulse jump as the craft goes through them; each change is
    /// reported on the craft (OnJumpPhaseChanged, and OnEndOfJump once finished).
    /// </summary>
    public class ImpulseJumping
    {
        /// <summary>
        /// The jump's phases, in the order of a jump; Idle when the craft is not jumping.
        /// </summary>
        public enum StateType
        {
            Charging,
            Jumping,
            Arriving,
            Finished,
            Idle
        }

        private readonly SpaceCraft _craft;

        public ImpulseJumping(SpaceCraft craft)
        {
            _craft = craft;
        }

        public StateType State { get; private set; } = StateType.Idle;

        /// <summary>
        /// Moves the jump to the phase; entering Jumping records where the craft left from.
        /// Nothing happens when the jump is in that phase already.
        /// </summary>
        public void ChangeState(StateType newState)
        {
            if (State == newState)
            {
                return;
            }
            State = newState;
            if (newState == StateType.Jumping && _craft != null)
            {
                _craft.JumpOrigin = _craft.transform.position;
            }
            _craft?.NotifyJumpPhaseChanged(newState);
        }
    }
}
