/*
 * Exposes the inspector-assigned target Transform read-only through Target.
 */
using UnityEngine;

namespace SYSALIN.Client.UI.ObjectiveMarker
{
    public partial class ObjectMarkerTransformProvider : MonoBehaviour
    {
        [SerializeField] 
        public Transform target;
        public Transform Target => target;
    }
}
