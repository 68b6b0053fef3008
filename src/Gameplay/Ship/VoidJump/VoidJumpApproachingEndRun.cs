
namespace Gameplay.Ship.VoidJump
{
    public class VoidJumpApproachingEndRun : VoidJumpApproachingExitGame
    {
        public override void OnExit(VoidJumpState nextState)
        {
            // We always want the session to be cleared up when the void jump is complete
            Session.LocalSession.PopStage();
        }
    }
}
