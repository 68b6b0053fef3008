/*
 * Collects which orbit objects start or stop touching a physics body. Unity's collision and
 * trigger callbacks look up the IOrbitObject on the other collider and hand it to a root
 * component. A component with _isRoot unset forwards to its _root, so several colliders of one
 * body can feed one pair of sets. The root ignores hits on its own object, records entered objects
 * in _startedCollisions and exited ones in _endedCollisions. Awake must run before any callback,
 * because it creates both sets.
 */
namespace Client.Galaxy.Interactions
{
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;
    using SYSALIN.Game.SpaceObjects;
    using UnityEngine;

    public class CollisionComponent : MonoBehaviour, SYSALIN.Object.ICollisionComponent
    {
        /// <summary>
        /// Objects whose contact ended. Only the root fills this set, and a second exit for the
        /// same object is rejected with a warning.
        /// </summary>
        public ISet<IOrbitObject> _endedCollisions;
        public bool _isRoot;
        /// <summary>
        /// Receives forwarded hits when _isRoot is false. It must be set in that case, or every
        /// callback throws.
        /// </summary>
        public CollisionComponent _root;
        public ISet<IOrbitObject> _startedCollisions;
        public IOrbitObject myObject;

        public IOrbitObject MyObject
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => this.myObject;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => this.myObject = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Awake()
        {
            this._startedCollisions = new HashSet<IOrbitObject>();
            this._endedCollisions = new HashSet<IOrbitObject>();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void LateUpdate()
        {
        }

        /// <summary>
        /// Calls Physics.IgnoreCollision once for every left/right pair, so lists of 2 and 3
        /// colliders make 6 calls. Passing ignore as false turns collisions between them back on.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void SetCollisionIgnoreState(IEnumerable<Collider> left, IEnumerable<Collider> right, bool ignore)
        {
            foreach (var l in left)
            {
                foreach (var r in right)
                {
                    Physics.IgnoreCollision(l, r, ignore);
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void OnCollisionEnter(Collision c)
        {
            // Solid collisions reuse the trigger path with the other collider, so both kinds of
            // contact end up in the same start set.
            this.OnTriggerEnter(c.collider);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void OnTriggerEnter(Collider c)
        {
            // Colliders without an IOrbitObject component are ignored.
            var @object = c.GetComponent<IOrbitObject>();
            if (@object == null)
                return;

            if (this._isRoot)
            {
                this.OnCollisionEnterSpatialObject(@object, c);
            }
            else
            {
                this._root.OnCollisionEnterSpatialObject(@object, c);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void OnCollisionExit(Collision c)
        {
            var o = c.collider.GetComponent<IOrbitObject>();
            if (o == null)
                return;

            if (this._isRoot)
            {
                this.OnCollisionExitSpatialObject(o);
            }
            else
            {
                this._root.OnCollisionExitSpatialObject(o);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnCollisionEnterSpatialObject(IOrbitObject o, Collider c)
        {
            // On interface types == compares references, so only this exact object is skipped.
            if (o == this.myObject)
            {
                return;
            }

            // The collection is a set, so repeated enters of the same object add nothing.
            _startedCollisions.Add(o);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnCollisionExitSpatialObject(IOrbitObject o)
        {
            if (o == this.myObject)
            {
                return;
            }

            // A second exit for an object already in the set is logged and not added again.
            if (this._endedCollisions.Contains(o))
            {
                Debug.LogWarning("A collision should end multiple times. Probably OnTriggerEnter has been called before.");
                return;
            }

            _endedCollisions.Add(o);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string ToString()
        {
            return this.myObject.ToString();
        }
    }
}
