namespace Gameplay.Ship.VoidJump
{
    /// <summary>
    /// The drive holds its charge and waits for the helm: helm input starts the spin-up; losing
    /// power or charge, or a deactivation, drops the drive back to inactive.
    /// </summary>
    public class JumpChargedState : VoidJumpState
    {
        public override void ResolveSignal(VoidJumpSignal signal)
        {
            switch (signal)
            {
                case VoidJumpSignal.HelmInput:
                    voidJumpSystem.SetState(voidJumpSystem.voidJump);
                    break;
                case VoidJumpSignal.PoweredOff:
                case VoidJumpSignal.EngineDischarged:
                case VoidJumpSignal.Deactivate:
                    voidJumpSystem.SetState(voidJumpSystem.inactive);
                    break;
            }
        }
    }
}
