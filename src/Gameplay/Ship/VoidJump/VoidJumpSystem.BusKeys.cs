namespace Gameplay.Ship.VoidJump
{
    public partial class VoidJumpSystem
    {
        /// <summary>
        /// The bus key under which this system announces a new jump target, with the target
        /// sector.
        /// </summary>
        public string JumpChangeInProgress => "void-jump-change-in-progress";

        /// <summary>
        /// The bus key under which this system announces a cancelled jump, with its ship.
        /// </summary>
        public string VoidJumpCanceled => "void-jump-canceled";
    }
}
