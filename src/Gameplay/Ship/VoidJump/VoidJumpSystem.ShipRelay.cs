using System;
using SYSALIN.Space;

namespace Gameplay.Ship.VoidJump
{
    /// <summary>
    /// VoidJumpSystem's state changes told to every listener of the player ships' jump states, and
    /// the inspector flags that pick which travelling and spinning-down events the ship's displays
    /// show.
    /// </summary>
    public partial class VoidJumpSystem
    {
        public bool hasTravellingStableEnter;
        public bool hasTravellingStableExit;
        public bool hasSpinningDownExit;
        public bool hasTravellingUnstableEnter;
        public bool hasTravellingUnstableExit;

        private Action<VoidJumpState> _shipRelay;

        public void OnEnable()
        {
            _shipRelay = previous => PlayerControlledShip.OnPreviousStateRelevantJumpStateChanged.Invoke(PlayerShip, activeState, previous);
            StateChanged += _shipRelay;
        }

        public void OnDisable()
        {
            StateChanged -= _shipRelay;
            _shipRelay = null;
        }
    }
}
