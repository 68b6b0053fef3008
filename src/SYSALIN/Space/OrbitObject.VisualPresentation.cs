using UnityEngine;

namespace SYSALIN.Space
{
    public partial class OrbitObject
    {
        /// <summary>
        /// How this object's surface looks; hit effects pick their plating from it.
        /// </summary>
        [SerializeField] public VisualPresentationType VisualPresentation;
    }
}
