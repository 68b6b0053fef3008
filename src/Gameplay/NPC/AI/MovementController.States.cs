namespace Gameplay.NPC.AI
{
    public abstract partial class MovementController
    {
        /// <summary>
        /// How the NPC moves, from rest upwards.
        /// </summary>
        public enum States
        {
            Idle,
            Moving
        }

        private MovementStateController _stateController;

        /// <summary>
        /// Tells which of the States the NPC is in.
        /// </summary>
        public MovementStateController StateController => _stateController ??= new MovementStateController(this);
    }

    /// <summary>
    /// The movement state of an NPC, read from its controller's velocity.
    /// </summary>
    public class MovementStateController
    {
        /// <summary>
        /// Speeds below this (m/s) count as at rest.
        /// </summary>
        public const float IDLE_SPEED = 0.01f;

        private readonly MovementController _controller;

        public MovementStateController(MovementController controller)
        {
            _controller = controller;
        }

        public MovementController.States CurrentState =>
            _controller != null && _controller.Velocity.sqrMagnitude > IDLE_SPEED * IDLE_SPEED
                ? MovementController.States.Moving
                : MovementController.States.Idle;
    }
}
