using UnityEngine;
using UnityEngine.Rendering.HighDefinition;

namespace VFX {
    /// <summary>
    /// Holds a light with its starting intensity and color for later restoring.
    /// </summary>
    public class LightSourceData {
        public readonly Light LightSource;
        public readonly float OriginalLightIntensity;
        /// <summary>
        /// HDR color with no alpha picker, so intensities above 1 can be stored.
        /// </summary>
        [ColorUsage(false, true)] public Color OriginalLightColor;
    }
}
