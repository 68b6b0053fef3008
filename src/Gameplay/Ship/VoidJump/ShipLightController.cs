using System;

namespace Gameplay.Ship.VoidJump
{
    /// <summary>
    /// The ship's lighting state, which turns red while the jump drive runs.
    /// </summary>
    [Serializable]
    public class ShipLightController
    {
        public enum LightingState
        {
            Normal,
            RedJumpState
        }

        public LightingState lightingState = LightingState.Normal;
    }
}
