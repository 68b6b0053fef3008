
/*
 * Holding state: entering dispatches VoidJumpExitAligning, releasing the braking switch returns to
 * inactive, and any other signal is ignored.
 */
namespace Gameplay.Ship.VoidJump
{
    public class VoidJumpExitVectorSet : VoidJumpState
    {
        public override void OnEnter(VoidJumpState previousState)
        {
            voidJumpSystem.Master.Dispatch(VoidJumpEvent.VoidJumpExitAligning);
        }

        public override void OnExit(VoidJumpState nextState)
        {
            
        }

        public override void ResolveSignal(VoidJumpSignal signal)
        {
            switch (signal)
            {
                case VoidJumpSignal.BreakingSwitchReleased:
                    voidJumpSystem.SetState(voidJumpSystem.inactive);
                    break;
            }
        }
    }
}
