using UnityEngine;

namespace SYSALIN.Objects
{
    /// <summary>
    /// A character's carrying: the object it has targeted to carry.
    /// </summary>
    public class CarryObjectLogic : MonoBehaviour
    {
        /// <summary>
        /// The object targeted; null while none is.
        /// </summary>
        public Component _targetable;
    }
}
