// Stand-in for Opsive Ultimate Character Controller (Opsive.UltimateCharacterController.Character.MovementTypes): a movement type's flying controller, as the project reads it.
using UnityEngine;

namespace Opsive.UltimateCharacterController.Character.MovementTypes
{
    /// <summary>
    /// A movement type's converter between world space and a transform's space, and the object it
    /// flies with that object's velocity.
    /// </summary>
    public abstract partial class MovementType
    {
        private FlyingMovementState m_FlyingMovement;

        public MovementTransformer ControllerTransformer { get; } = new MovementTransformer();

        /// <summary>
        /// The flown object: the character's own transform until another is set, and its velocity.
        /// </summary>
        public FlyingMovementState FlyingMovement
        {
            get
            {
                if (m_FlyingMovement == null)
                {
                    m_FlyingMovement = new FlyingMovementState();
                }
                if (m_FlyingMovement.transform == null)
                {
                    m_FlyingMovement.transform = m_Transform;
                }
                return m_FlyingMovement;
            }
        }
    }

    /// <summary>
    /// Converts points between world space and a transform's space.
    /// </summary>
    public class MovementTransformer
    {
        public Vector3 WorldToLocal(Transform space, Vector3 worldPosition)
        {
            return Flying.ControllerTransformer.WorldToLocal(space, worldPosition);
        }

        public Vector3 LocalToWorld(Transform space, Vector3 localPosition)
        {
            return Flying.ControllerTransformer.LocalToWorld(space, localPosition);
        }
    }

    /// <summary>
    /// The object a movement type flies, and its velocity.
    /// </summary>
    public class FlyingMovementState
    {
        public Transform transform;
        public Vector3 Velocity;
    }
}
