using SYSALIN.Ship.Object;
using UnityEngine;

namespace SYSALIN.Space
{
    /// <summary>
    /// Base for target searches around targettingPosition; each FindAllTargets call is meant to
    /// fill TargetCollection.
    /// </summary>
    public abstract class AbstractTargeting
    {
        public Vector3 targettingPosition;
        public OrbitObject sourceObject;
        public TargetCollection TargetCollection;

        public abstract void FindAllTargets();
        /// <summary>
        /// Returns whatever the last FindAllTargets call stored; before the first call it may be
        /// null.
        /// </summary>
        public TargetCollection GetTargetCollection() => TargetCollection;

        /// <summary>
        /// The targets round targettingPosition now, the searching object itself left out: each read
        /// searches again (FindAllTargets).
        /// </summary>
        public System.Collections.Generic.List<OrbitObject> Targets
        {
            get
            {
                FindAllTargets();
                TargetCollection?.targets.Remove(sourceObject);
                return TargetCollection?.targets ?? new System.Collections.Generic.List<OrbitObject>();
            }
        }
    }
}
