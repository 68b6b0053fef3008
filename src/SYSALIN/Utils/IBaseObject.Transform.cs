using UnityEngine;

namespace SYSALIN.Utils
{
    public partial interface IBaseObject
    {
        /// <summary>
        /// The object's transform, as components name it.
        /// </summary>
        Transform transform => Transform;
    }
}
