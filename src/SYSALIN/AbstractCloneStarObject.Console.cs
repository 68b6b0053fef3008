using UnityEngine;

namespace SYSALIN
{
    public abstract partial class AbstractCloneStarObject
    {
        /// <summary>
        /// Whether the object starts out aggressive when it is spawned.
        /// </summary>
        public bool StartAggressive;

        /// <summary>
        /// The object as a component, for sockets and spawns that take one.
        /// </summary>
        public Component component => this;

        /// <summary>
        /// Lets go of the object's parent so it floats free in space.
        /// </summary>
        public void DropIntoSpace()
        {
            transform.SetParent(null, true);
        }
    }
}
