using UnityEngine;

namespace SYSALIN.Space
{
    public partial class OrbitObject
    {
        /// <summary>
        /// What kind of object this is.
        /// </summary>
        [SerializeField] public OrbitObjectType Type;
    }
}
