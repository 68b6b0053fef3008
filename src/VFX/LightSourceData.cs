/*
 * Remembers a light's starting intensity and colour and lets callers recolour the light in place.
 */
using UnityEngine;
using UnityEngine.Rendering.HighDefinition;

namespace VFX {
    public class LightSourceData {
        public readonly Light LightSource;
        public readonly float OriginalLightIntensity;
        [ColorUsage(false, true)] public Color OriginalLightColor;

        public LightSourceData(Light light)
        {
            LightSource = light;
            // A null light records an intensity of 0 and black instead of throwing.
            OriginalLightIntensity = light != null ? light.intensity : 0f;
            OriginalLightColor = light != null ? light.color : Color.black;
        }

        /// <summary>
        /// Writes a colour to the light, keeping its alpha.
        /// </summary>
        public void Commit(float red, float green, float blue)
        {
            // Commit is ignored when the light is missing or destroyed, since Unity's null check
            // covers both cases.
            if (LightSource != null)
            {
                // Only the RGB channels change; the current alpha and the intensity are kept.
                LightSource.color = new Color(red, green, blue, LightSource.color.a);
            }
        }
    }
}
