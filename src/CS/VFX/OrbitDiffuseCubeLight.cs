/*
 * Captures the scene around this object into an assigned cubemap and publishes it, with an
 * intensity, as global shader values. Enabling starts a coroutine that waits the configured number
 * of frames and then renders. Render can also be run from the context menu, and the component runs
 * in edit mode too. Disabling stops any pending wait and sets the global intensity to 0.
 */
using System;
using System.Collections;
using UnityEngine;

namespace CS.VFX
{
    /// <summary>
    /// Renders the surroundings into a cubemap and exposes it to shaders as diffuse light
    /// </summary>
    [ExecuteInEditMode]
    public class OrbitDiffuseCubeLight : MonoBehaviour
    {
        public float nearClipPlane;
        public float farClipPlane;
        public LayerMask cullingMask;
        /// <summary>
        /// Frames to wait after enabling before rendering. A value of 0 or less renders inside
        /// OnEnable, because StartCoroutine runs the routine up to its first yield straight away.
        /// </summary>
        public int delayRenderInFrames;
        public float intensity;
        public Cubemap m_diffuseCubemap;

        public int ShaderPropertyCubemapID => Shader.PropertyToID("_DiffuseCubemap");

        public int ShaderPropertyIntensityID => Shader.PropertyToID("_DiffuseCubemapIntensity");

        public void OnDisable()
        {
            StopAllCoroutines();
            Shader.SetGlobalFloat(ShaderPropertyIntensityID, 0f);
        }

        public void OnEnable()
        {
            StartCoroutine(OnEnabledRoutine());
        }

        public IEnumerator OnEnabledRoutine()
        {
            for (int i = 0; i < delayRenderInFrames; i++)
            {
                yield return null;
            }

            Render();
        }

        [ContextMenu("List Supported Formats")]
        public void ListSupportedFormats()
        {
            foreach (TextureFormat format in Enum.GetValues(typeof(TextureFormat)))
            {
                if (SystemInfo.SupportsTextureFormat(format))
                    Debug.Log(format);
            }
        }

        [ContextMenu("Render Now")]
        public void Render()
        {
            // With no target cubemap nothing renders, and the global shader values are left as
            // they were.
            if (m_diffuseCubemap == null) return;

            var cameraObject = new GameObject("OrbitDiffuseCubeLightCamera") { hideFlags = HideFlags.HideAndDontSave };
            var renderCamera = cameraObject.AddComponent<Camera>();
            // Disabled so the camera draws only when RenderToCubemap asks, not every frame.
            renderCamera.enabled = false;
            renderCamera.transform.position = transform.position;
            renderCamera.nearClipPlane = nearClipPlane;
            renderCamera.farClipPlane = farClipPlane;
            renderCamera.cullingMask = cullingMask;

            renderCamera.RenderToCubemap(m_diffuseCubemap);

            // DestroyImmediate is used because Destroy is not permitted outside play mode, and
            // this also runs in edit mode.
            DestroyImmediate(cameraObject);

            Shader.SetGlobalTexture(ShaderPropertyCubemapID, m_diffuseCubemap);
            Shader.SetGlobalFloat(ShaderPropertyIntensityID, intensity);
        }
    }
}
