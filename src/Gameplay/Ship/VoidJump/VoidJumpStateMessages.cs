using SYSALIN.Space;

namespace Gameplay.Ship.VoidJump
{
    // The messages the void jump system publishes on the global message pool as its states
    // change: a state entered, the state left ("Not..."), the jump entering or leaving the void,
    // and the change itself with the state left.

    public class IdleVoidJumpStateMessage { }

    public class StableTunnelJumpStateMessage { }

    public class NotStableTunnelJumpStateMessage { }

    public class PartOfVoidJumpStateMessage { }

    public class NotPartOfVoidJumpStateMessage { }

    public class EndRunMessage { }

    public class SpinningUpJumpStateMessage { }

    public class NotSpinningUpJumpStateMessage { }

    public class ApproachingDestinationJumpStateMessage { }

    public class NotApproachingDestinationJumpStateMessage { }

    public class SpinningDownJumpStateMessage { }

    public class NotSpinningDownJumpStateMessage { }

    public class UnstableTunnelJumpStateMessage { }

    public class NotUnstableTunnelJumpStateMessage { }

    public class InterdictedJumpStateMessage { }

    public class NotInterdictedJumpStateMessage { }

    /// <summary>
    /// A player ship's jump state changed: the ship, the state now and the state left.
    /// </summary>
    public class PreviousStateRelevantJumpStateChangedMessage
    {
        public PlayerControlledShip playerShip;
        public VoidJumpState activeState;
        public VoidJumpState previousState;
    }
}
