using System;
using SYSALIN.Game.SpaceObjects.Controllers;
using UnityEngine;

namespace SYSALIN.Space
{
    public partial class SpaceCraft
    {
        private ImpulseJumping _impulseJumping;
        private VoidJumpController _voidJumpController;
        private JumpController _jumpController;

        /// <summary>
        /// Raised with each phase the craft's impulse jump enters.
        /// </summary>
        public event Action<ImpulseJumping.StateType> OnJumpPhaseChanged;

        /// <summary>
        /// Raised when the craft's impulse jump has finished.
        /// </summary>
        public event Action OnEndOfJump;

        /// <summary>
        /// Where the craft was when its last jump began.
        /// </summary>
        [NonSerialized]
        public Vector3 JumpOrigin;

        public ImpulseJumping ImpulseJumping => _impulseJumping ??= new ImpulseJumping(this);

        public VoidJumpController VoidJumpController => _voidJumpController ??= new VoidJumpController();

        public JumpController JumpController => _jumpController ??= new JumpController();

        /// <summary>
        /// The mover that flies the craft; null for a craft no NPC mover drives.
        /// </summary>
        public NpcShipMover Movement => GetComponent<NpcShipMover>();

        /// <summary>
        /// Reports the jump's new phase, and its end once it has finished.
        /// </summary>
        public void NotifyJumpPhaseChanged(ImpulseJumping.StateType state)
        {
            OnJumpPhaseChanged?.Invoke(state);
            if (state == ImpulseJumping.StateType.Finished)
            {
                OnEndOfJump?.Invoke();
            }
        }
    }
}
