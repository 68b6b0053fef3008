using UnityEngine;

namespace SYSALIN.Ship.Object
{
    public partial class BuildBox
    {
        /// <summary>
        /// The module the box shows it would build; its value is null while none is shown.
        /// </summary>
        public readonly EventVariable<GameObject> PreviewModuleType = new EventVariable<GameObject>();

        /// <summary>
        /// The collider rays hit the box by.
        /// </summary>
        public Collider RayCollider => GetComponentInChildren<Collider>();
    }
}
