using Gameplay.Ship.VoidJump;
using UnityEngine.Events;

namespace SYSALIN.Space
{
    public partial class PlayerControlledShip
    {
        private UnityEvent<VoidJumpEvent> _onVoidJumpEvent;
        private VoidJumpMaster _hookedVoidJumpMaster;

        /// <summary>
        /// Raised with each moment of a void jump that this ship's void jump system dispatches
        /// (aligning, approaching, spinning down ...).
        /// </summary>
        public UnityEvent<VoidJumpEvent> OnVoidJumpEvent
        {
            get
            {
                if (_onVoidJumpEvent == null)
                {
                    _onVoidJumpEvent = new UnityEvent<VoidJumpEvent>();
                }

                // Hooked once the ship's void jump system is found; until then nothing is relayed.
                var master = ControlledVoidJumpSystem != null ? ControlledVoidJumpSystem.Master : null;
                if (master != null && !ReferenceEquals(master, _hookedVoidJumpMaster))
                {
                    if (_hookedVoidJumpMaster != null)
                    {
                        _hookedVoidJumpMaster.Dispatched -= RelayVoidJumpEvent;
                    }
                    _hookedVoidJumpMaster = master;
                    master.Dispatched += RelayVoidJumpEvent;
                }
                return _onVoidJumpEvent;
            }
        }

        private void RelayVoidJumpEvent(VoidJumpEvent jumpEvent)
        {
            _onVoidJumpEvent?.Invoke(jumpEvent);
        }
    }
}
