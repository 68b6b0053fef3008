using UnityEngine;

namespace Gameplay.NPC.AI
{
    /// <summary>
    /// Turns a ship by rates given in degrees per second about the world axes.
    /// </summary>
    public class NpcShipRotationController
    {
        private readonly Transform _transform;

        public NpcShipRotationController(Transform transform)
        {
            _transform = transform;
        }

        /// <summary>
        /// Turns the ship this frame: zRate about the world Z axis, xRate about X, yRate about Y
        /// (degrees per second).
        /// </summary>
        public void Update3D(float zRate, float xRate, float yRate)
        {
            if (_transform == null)
            {
                return;
            }
            _transform.Rotate(new Vector3(xRate, yRate, zRate) * Time.deltaTime, UnityEngine.Space.World);
        }
    }

    public partial class NpcShip
    {
        private NpcShipRotationController _rotationController;

        /// <summary>
        /// Turns the ship's body.
        /// </summary>
        public NpcShipRotationController RotationController => _rotationController ??= new NpcShipRotationController(ShipGameObject.transform);

        /// <summary>
        /// The behaviour that last ran on the ship: the AI's active one.
        /// </summary>
        public BaseBehaviour LastActiveBehaviour => npcAI != null ? npcAI.ActiveBehaviour : null;

        /// <summary>
        /// The AI starts the behaviour that last ran on the ship again.
        /// </summary>
        public void ResumeLastActiveBehaviour()
        {
            if (npcAI != null)
            {
                npcAI.ResumeBehaviour(LastActiveBehaviour);
            }
        }
    }
}
