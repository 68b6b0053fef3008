/*
 * Copies the serialized camera type onto the attached Camera whenever the component is enabled, in
 * edit mode as well as play mode.
 */
using SYSALIN.Ship;
using UnityEngine;

namespace SYSALIN.Graphics
{
    [RequireComponent(typeof(Camera))]
    [ExecuteAlways]
    public class SetCameraType : MonoBehaviour
    {
        public UnityEngine.CameraType cameraType;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void OnEnable()
        {
            Camera cam = GetComponent<Camera>();
            cam.cameraType = cameraType;
        }
    }
}
