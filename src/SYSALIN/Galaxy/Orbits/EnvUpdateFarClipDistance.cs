/*
 * Keeps a background object at a fixed share of the background camera's far clip distance. While
 * enabled, it hooks the camera's per-render setup event and rewrites its own local position before
 * each render request.
 */
using System.Runtime.CompilerServices;
using SYSALIN.Client.Utils;
using UnityEngine;
using UnityEngine.Rendering.HighDefinition;

namespace SYSALIN.Galaxy.Orbits
{
    public class EnvUpdateFarClipDistance : MonoBehaviour
    {
        public Vector3 direction = Vector3.zero;
        [Range(0, 99)]
        public float percentOfCameraFarClip = 80;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnEnable()
        {
            if (BackgroundObjCamera.Camera == null)
            {
                Debug.LogError("BackgroundObjCamera not found");
                return;
            }

            BackgroundObjCamera.Camera.OnSetupCameraPerRenderRequest -= UpdateLocalPosition;
            // Removing before adding leaves exactly one subscription even if OnEnable runs twice
            // without OnDisable, since removing an absent handler does nothing.
            BackgroundObjCamera.Camera.OnSetupCameraPerRenderRequest += UpdateLocalPosition;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnDisable()
        {
            if (BackgroundObjCamera.Camera == null)
            {
                Debug.LogError("BackgroundObjCamera not found");
                return;
            }

            BackgroundObjCamera.Camera.OnSetupCameraPerRenderRequest -= UpdateLocalPosition;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void UpdateLocalPosition()
        {
            // Example: a far clip of 50000 with the default 80 gives 40000, so a direction of
            // (0.5, -1, 0) lands at local (20000, -40000, 0).
            float scaleMultiplier = BackgroundObjCamera.Camera.Camera.farClipPlane * percentOfCameraFarClip / 100;
            this.transform.localPosition = direction * scaleMultiplier;
        }
    }
}
