
/*
 * Exit-game approach whose exit leaves the session untouched.
 */
namespace Gameplay.Ship.VoidJump
{
    public class VoidJumpApproachingPreservingSession : VoidJumpApproachingExitGame
    {
        public override void OnExit(VoidJumpState nextState)
        {
            
        }
    }
}
