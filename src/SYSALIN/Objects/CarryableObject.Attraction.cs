using System;
using UnityEngine;

namespace SYSALIN.Objects
{
    /// <summary>
    /// What an attractor asks of the carryable it pulls: distance checks, the pull itself,
    /// locking it into a socket and switching its colliders.
    /// </summary>
    public partial class CarryableObject
    {
        /// <summary>
        /// The colliders that tell the attractor the object is blocked by a ship or a planet.
        /// </summary>
        [SerializeField] public Collider shipDetectionCollider;
        [SerializeField] public Collider planetDetectionCollider;

        /// <summary>
        /// Raised when something is about to destroy the object, so whoever holds it can let go.
        /// </summary>
        public event Action OnTryToDestroyCarryable;

        /// <summary>
        /// True while the object is within <paramref name="range"/> of <paramref name="target"/>.
        /// </summary>
        public bool IsCloseEnoughToTarget(Vector3 target, float range)
        {
            return (transform.position - target).sqrMagnitude <= range * range;
        }

        /// <summary>
        /// Moves the object one frame's step of <paramref name="velocity"/> towards the socket's
        /// pose; true once it has arrived and can be put in. The socket reports the insert
        /// itself, so <paramref name="onInsertCompleted"/> is left to the caller.
        /// </summary>
        public bool MoveToSocketPosition(Vector3 position, Quaternion rotation, float velocity, Action<SYSALIN.Ship.Modules.CarryableAttractorLink> onInsertCompleted)
        {
            var step = velocity * Time.deltaTime;
            transform.position = Vector3.MoveTowards(transform.position, position, step);
            transform.rotation = Quaternion.RotateTowards(transform.rotation, rotation, step * 90f);
            return (transform.position - position).sqrMagnitude <= 0.0001f;
        }

        /// <summary>
        /// Locks the object into <paramref name="anchor"/>: it is parented there at the anchor's
        /// pose and counts as locked.
        /// </summary>
        public void Lock(Transform anchor)
        {
            IsLocked = true;
            transform.SetParent(anchor, false);
            transform.localPosition = Vector3.zero;
            transform.localRotation = Quaternion.identity;
        }

        /// <summary>
        /// Turns the object's own colliders on or off, and those of its children too when
        /// <paramref name="includeChildren"/> is set.
        /// </summary>
        public void SetClientColliders(bool enabled, bool includeChildren)
        {
            var colliders = includeChildren ? GetComponentsInChildren<Collider>(true) : GetComponents<Collider>();
            foreach (var collider in colliders)
            {
                collider.enabled = enabled;
            }
        }

        /// <summary>
        /// True when <paramref name="tags"/>, the object's tags, include <paramref name="tag"/>,
        /// the one <paramref name="source"/> looks for.
        /// </summary>
        public bool ExecuteAllConditions(object source, Gameplay.Tags.CsTag tag, Gameplay.Tags.CsTag[] tags)
        {
            return tag != null && tags != null && Array.IndexOf(tags, tag) >= 0;
        }

        /// <summary>
        /// Tells the listeners that the object is about to be destroyed.
        /// </summary>
        public void NotifyTryToDestroy()
        {
            OnTryToDestroyCarryable?.Invoke();
        }
    }
}
