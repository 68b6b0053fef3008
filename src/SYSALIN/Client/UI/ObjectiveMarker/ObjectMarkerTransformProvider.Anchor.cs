using UnityEngine;

namespace SYSALIN.Client.UI.ObjectiveMarker
{
    public partial class ObjectMarkerTransformProvider
    {
        /// <summary>
        /// The transform a marker (or a ping on it) is placed at: the target when one is set,
        /// else this object's own transform.
        /// </summary>
        public Transform GetAnchor()
        {
            return target != null ? target : transform;
        }
    }
}
