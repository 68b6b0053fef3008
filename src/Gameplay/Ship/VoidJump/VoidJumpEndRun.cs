
/*
 * State with no behaviour: entering, leaving and every signal do nothing, and it never changes
 * state itself.
 */
namespace Gameplay.Ship.VoidJump
{
    public class VoidJumpEndRun : VoidJumpState
    {
        public override void OnEnter(VoidJumpState previousState)
        {

        }

        public override void OnExit(VoidJumpState nextState)
        {

        }

        public override void ResolveSignal(VoidJumpSignal signal)
        {

        }

    }
}
