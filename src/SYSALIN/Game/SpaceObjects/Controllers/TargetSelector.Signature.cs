using SYSALIN.Space;
using UnityEngine;

namespace SYSALIN.Game.SpaceObjects.Controllers
{
    /// <summary>
    /// How far the selector's owner is from a target's signature: the distance between them less
    /// the target's signature radius.
    /// </summary>
    public partial class TargetSelector
    {
        /// <summary>
        /// The distance from the owner to the edge of the target's signature; 0 inside it, and 0
        /// without an owner or target.
        /// </summary>
        public float GetDistanceToSignature(OrbitObject target)
        {
            if (this._owner == null || target == null)
            {
                return 0f;
            }
            return Mathf.Max(0f, Vector3.Distance(this._owner.Position, target.Position) - target.SignatureRadius);
        }
    }
}
