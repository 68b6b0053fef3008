using System;
using UnityEngine;
using UnityEngine.Rendering;

namespace SYSALIN.Client.Utils
{
    /// <summary>
    /// Where the camera that draws the far background objects can be found. Camera is null while
    /// no such camera is enabled.
    /// </summary>
    public static class BackgroundObjCamera
    {
        public static BackgroundObjCameraRenderer Camera { get; set; }
    }

    /// <summary>
    /// Sits on the background objects camera: registers itself as BackgroundObjCamera.Camera while
    /// enabled and raises OnSetupCameraPerRenderRequest before each render of its camera, so
    /// listeners can place objects against its current far clip plane.
    /// </summary>
    public class BackgroundObjCameraRenderer : MonoBehaviour
    {
        public Camera Camera;

        public event Action OnSetupCameraPerRenderRequest;

        public void OnEnable()
        {
            if (Camera == null)
            {
                Camera = GetComponent<Camera>();
            }
            BackgroundObjCamera.Camera = this;
            RenderPipelineManager.beginCameraRendering += OnBeginCameraRendering;
        }

        public void OnDisable()
        {
            RenderPipelineManager.beginCameraRendering -= OnBeginCameraRendering;
            if (BackgroundObjCamera.Camera == this)
            {
                BackgroundObjCamera.Camera = null;
            }
        }

        public void OnBeginCameraRendering(ScriptableRenderContext context, Camera camera)
        {
            if (camera == Camera)
            {
                OnSetupCameraPerRenderRequest?.Invoke();
            }
        }
    }
}
