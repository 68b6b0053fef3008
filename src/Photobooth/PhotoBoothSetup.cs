/*
 * Scene component that marks the camera mount point, the transforms for the suit, helmet, shoulder
 * and chest pieces, and an asset id.
 */
using UnityEngine;

namespace Photobooth
{
    public class PhotoBoothSetup : MonoBehaviour
    {
        public Transform CameraMountingPoint;
        
        public Transform SuitTransform;
        public Transform HelmetTransform;
        public Transform ShoulderTransform;
        public Transform ChestTransform;
        
        public GUIDUnion AssetSource;
    }
}
