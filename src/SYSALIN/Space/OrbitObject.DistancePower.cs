using UnityEngine;

namespace SYSALIN.Space
{
    public partial class OrbitObject
    {
        /// <summary>
        /// How strongly what acts at this object's site is scaled (a carried item's power draw, say);
        /// 1 leaves it as it is.
        /// </summary>
        [SerializeField] public float DistancePower = 1f;
    }
}
