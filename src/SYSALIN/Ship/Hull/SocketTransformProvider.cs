using UnityEngine;

namespace SYSALIN.Ship.Hull
{
    /// <summary>
    /// Exposes one serialized transform under the name carryables code expects.
    /// </summary>
    public class SocketTransformProvider : MonoBehaviour
    {
        [SerializeField] public Transform payloadStoreTransform;
        public Transform CarryableStoreTransform => payloadStoreTransform;
    }
}
