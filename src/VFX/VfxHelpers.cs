using UnityEngine;

namespace VFX
{
    /// <summary>
    /// Helpers for the effects that recolour renderers and drive visual effects.
    /// </summary>
    public static class VfxHelpers
    {
        public const string INTENSITY = "Intensity";

        /// <summary>
        /// The renderer's emissive materials as effect data; with ignoreBlackColor, materials whose
        /// emissive colour is black are left out.
        /// </summary>
        public static RendererSourceData GetMaterialRendererData(Renderer renderer, bool ignoreBlackColor)
        {
            return new RendererSourceData(renderer, ignoreBlackColor);
        }

        /// <summary>
        /// Puts the effect's intensity back to the value its asset gives.
        /// </summary>
        public static void ResetIntensity(this UnityEngine.VFX.VisualEffect visualEffect)
        {
            visualEffect.ResetOverride(INTENSITY);
        }
    }
}
