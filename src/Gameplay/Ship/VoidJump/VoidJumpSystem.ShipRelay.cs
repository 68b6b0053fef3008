using System;
using SYSALIN.Space;

namespace Gameplay.Ship.VoidJump
{
    /// <summary>
    /// VoidJumpSystem's state changes told to every listener of the player ships' jump states and
    /// on the global message pool (and, for a player ship, dispatched as
    /// ShipEvents.VoidJump_State_Changed), the session's sector
    /// entries it holds in, and the inspector flags that pick which travelling and spinning-down
    /// events the ship's displays show.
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
            _shipRelay = previous =>
            {
                PlayerControlledShip.OnPreviousStateRelevantJumpStateChanged.Invoke(PlayerShip, activeState, previous);
                PublishStateMessages(previous);
                OnThreatStateChanged(previous);
                // The missions hear a player ship's jump state changes by name.
                if (PlayerShip != null)
                {
                    PlayerShip.SetVoidJumpState(activeState);
                    global::SYSALIN.Game.Missions.GameEventDispatcher.Dispatch<PlayerControlledShip, VoidJumpState, VoidJumpState>(
                        global::SYSALIN.Game.Missions.ShipEvents.VoidJump_State_Changed, PlayerShip, activeState, previous);
                }
            };
            StateChanged += _shipRelay;
            SectorController.OnSectorEntered += OnSessionSectorEntered;
        }

        public void OnDisable()
        {
            StateChanged -= _shipRelay;
            _shipRelay = null;
            SectorController.OnSectorEntered -= OnSessionSectorEntered;
        }

        /// <summary>
        /// The ship holds in the sector the session has entered (its first sector too, which no
        /// jump brought it to), and jumps on from there.
        /// </summary>
        public void OnSessionSectorEntered(GameSessionSector sector)
        {
            FromSector = sector;
        }
    }
}
