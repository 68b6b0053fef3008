namespace Gameplay.Ship.VoidJump
{
    public partial class VoidJumpSystem
    {
        /// <summary>
        /// Whether the drive may not be charged now; while set, the charge levers change nothing.
        /// </summary>
        public bool IsChargeBlocked { get; set; }

        /// <summary>
        /// Whether the crew is still pulling the charge levers (not all of them are down yet).
        /// </summary>
        public bool IsPulling { get; set; }

        /// <summary>
        /// The drive's charge per second that the levers give; listeners hear each change.
        /// </summary>
        public readonly EventVariable<float> Rate = new EventVariable<float>();
    }
}
