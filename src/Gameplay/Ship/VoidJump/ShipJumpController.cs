using System;

namespace Gameplay.Ship.VoidJump
{
    /// <summary>
    /// The ship's jump drive, switched on and off by signals.
    /// </summary>
    [Serializable]
    public class ShipJumpController
    {
        public enum ShipJumpSignal
        {
            JumpDriveOn,
            JumpDriveOff
        }

        public bool IsDriveOn { get; private set; }

        public void ReceiveSignal(ShipJumpSignal signal)
        {
            IsDriveOn = signal == ShipJumpSignal.JumpDriveOn;
        }
    }
}
