using System;
using UnityEngine;
using UnityEngine.Events;

namespace SYSALIN.Game.Behaviours
{
    /// <summary>
    /// A behaviour of a character's behaviour group that follows the physics state (gravity or
    /// floating) of the platform the character is on.
    /// </summary>
    public class GroupBehaviour : MonoBehaviour
    {
        /// <summary>
        /// Raised when the behaviour must take up its state at once.
        /// </summary>
        public UnityEvent OnForceState = new UnityEvent();

        public event Action PhysicsStateUpdated;

        public virtual void OnPhysicsStateUpdate()
        {
            PhysicsStateUpdated?.Invoke();
        }
    }
}
