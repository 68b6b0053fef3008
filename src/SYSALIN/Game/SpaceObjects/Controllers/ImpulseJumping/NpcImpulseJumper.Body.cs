using UnityEngine;

namespace SYSALIN.Game.SpaceObjects.Controllers.ImpulseJumping
{
    /// <summary>
    /// The body the jumper moves.
    /// </summary>
    public partial class NpcImpulseJumper
    {
        /// <summary>
        /// The rigidbody of the jumping craft: on this object, else on one above it.
        /// </summary>
        public Rigidbody Rigidbody => GetComponentInParent<Rigidbody>();
    }
}
