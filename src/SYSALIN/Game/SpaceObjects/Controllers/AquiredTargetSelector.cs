using System;
using SYSALIN.Space;
using UnityEngine;

namespace SYSALIN.Game.SpaceObjects.Controllers
{
    /// <summary>
    /// A target selector that holds on to the first target it acquires: on acquiring, the owner
    /// drops every target but the first and is told which one it got.
    /// </summary>
    public class AquiredTargetSelector : TargetSelector
    {
        public readonly Transform Root;
        public readonly Action RemoveAllButFirstTarget;
        public readonly Action<OrbitObject> OnTargetAcquired;

        public AquiredTargetSelector(Transform root, Action removeAllButFirstTarget, Action<OrbitObject> onTargetAcquired)
        {
            Root = root;
            RemoveAllButFirstTarget = removeAllButFirstTarget;
            OnTargetAcquired = onTargetAcquired;
        }

        public bool HasTarget => _target != null;

        /// <summary>
        /// Takes the target unless one is already held; true when it was taken.
        /// </summary>
        public bool Acquire(OrbitObject target)
        {
            if (target == null || HasTarget)
            {
                return false;
            }
            _target = target;
            _targetSetTime = Time.time;
            RemoveAllButFirstTarget?.Invoke();
            OnTargetAcquired?.Invoke(target);
            return true;
        }

        /// <summary>
        /// Lets the target go so another can be acquired.
        /// </summary>
        public void Release()
        {
            _target = null;
        }
    }
}
