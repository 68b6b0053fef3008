/*
 * Turns one transition of the void jump state machine into a fixed sequence of messages on the
 * global message pool. Listeners can then react to leaving or entering a specific state, and to
 * crossing the boundary of being inside a jump.
 */
using SYSALIN.Network;

namespace Gameplay.Ship.VoidJump
{
    public partial class VoidJumpSystem
    {
        /// <summary>
        /// Tells the global message pool of a state change, the leaving before the entering: the
        /// state left, the jump leaving the void, the change with the state left (whose listeners
        /// end the left state's effects), the jump entering the void, the state entered.
        /// </summary>
        public void PublishStateMessages(VoidJumpState previousState)
        {
            // Only the first matching type publishes. VoidJumpInactive has no leaving message, and
            // VoidJumpEndRun is announced only on leaving, as EndRunMessage.
            if (previousState is VoidJumpTravellingStable)
                GlobalMessagePool.Publish(new NotStableTunnelJumpStateMessage());
            else if (previousState is VoidJumpSpinningUp)
                GlobalMessagePool.Publish(new NotSpinningUpJumpStateMessage());
            else if (previousState is VoidJumpApproachingDestination)
                GlobalMessagePool.Publish(new NotApproachingDestinationJumpStateMessage());
            else if (previousState is VoidJumpSpinningDown)
                GlobalMessagePool.Publish(new NotSpinningDownJumpStateMessage());
            else if (previousState is VoidJumpTravellingUnstable)
                GlobalMessagePool.Publish(new NotUnstableTunnelJumpStateMessage());
            else if (previousState is VoidJumpInterdiction)
                GlobalMessagePool.Publish(new NotInterdictedJumpStateMessage());
            else if (previousState is VoidJumpEndRun)
                GlobalMessagePool.Publish(new EndRunMessage());

            // The boundary messages fire only when IsHyper differs between the two states, so a
            // move between two hyper states publishes neither.
            if (previousState.IsHyper() && !activeState.IsHyper())
                GlobalMessagePool.Publish(new NotPartOfVoidJumpStateMessage());

            // Published on every call, between the two boundary checks. activeState must already
            // hold the new state, because it is read as the state entered.
            GlobalMessagePool.Publish(new PreviousStateRelevantJumpStateChangedMessage { playerShip = PlayerShip, activeState = activeState, previousState = previousState });

            if (!previousState.IsHyper() && activeState.IsHyper())
                GlobalMessagePool.Publish(new PartOfVoidJumpStateMessage());

            // For example, leaving VoidJumpSpinningUp for VoidJumpTravellingStable publishes
            // NotSpinningUpJumpStateMessage, then any boundary message, then the changed message,
            // then StableTunnelJumpStateMessage.
            if (activeState is VoidJumpInactive)
                GlobalMessagePool.Publish(new IdleVoidJumpStateMessage());
            else if (activeState is VoidJumpTravellingStable)
                GlobalMessagePool.Publish(new StableTunnelJumpStateMessage());
            else if (activeState is VoidJumpSpinningUp)
                GlobalMessagePool.Publish(new SpinningUpJumpStateMessage());
            else if (activeState is VoidJumpApproachingDestination)
                GlobalMessagePool.Publish(new ApproachingDestinationJumpStateMessage());
            else if (activeState is VoidJumpSpinningDown)
                GlobalMessagePool.Publish(new SpinningDownJumpStateMessage());
            else if (activeState is VoidJumpTravellingUnstable)
                GlobalMessagePool.Publish(new UnstableTunnelJumpStateMessage());
            else if (activeState is VoidJumpInterdiction)
                GlobalMessagePool.Publish(new InterdictedJumpStateMessage());

        }
    }
}
