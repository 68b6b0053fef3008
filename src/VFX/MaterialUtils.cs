using System.Collections.Generic;
using VFX.Lights;
using Opsive.Shared.Utility;
using ResourceAssets;
using UnityEngine;

namespace VFX
{
    /// <summary>
    /// Per-renderer record of the material slots to tint and their original colors;
    /// OriginalMaterialColors must match MaterialIndexes one for one.
    /// </summary>
    public partial class RendererSourceData
    {
        public readonly Renderer RenderSource;
        public readonly int[] MaterialIndexes;

        [ColorUsage(false, true)]
        public Color[] OriginalMaterialColors;

        public List<Material> _materialBuffer;
        public Material[] _rendererMaterials;

        /// <summary>
        /// The block the emission colour is written through, so the shared materials stay untouched.
        /// </summary>
        public readonly MaterialPropertyBlock MaterialPropertyBlock;

        /// <summary>
        /// The emission colour the renderer had when it was recorded; effects scale it.
        /// </summary>
        [ColorUsage(false, true)]
        public Color Off;

        /// <summary>
        /// Records the renderer's emissive material slots and their colours.
        /// </summary>
        public RendererSourceData(Renderer renderer, MaterialPropertyBlock materialPropertyBlock)
        {
            RenderSource = renderer;
            MaterialPropertyBlock = materialPropertyBlock ?? new MaterialPropertyBlock();
            _materialBuffer = new List<Material>();
            int emissionId = Shader.PropertyToID("_EmissiveColor");
            MaterialIndexes = renderer != null ? MaterialUtils.GetMaterialIndexesUsingProperty(renderer, emissionId) : new int[0];
            OriginalMaterialColors = renderer != null ? MaterialUtils.GetPropertyColorsByIndexes(renderer, emissionId, MaterialIndexes) : new Color[0];
            Off = OriginalMaterialColors.Length > 0 ? OriginalMaterialColors[0] : Color.black;
        }

        /// <summary>
        /// Records the renderer with a given emission colour instead of the materials' own.
        /// </summary>
        public RendererSourceData(Renderer renderer, Color emissiveColor) : this(renderer, (MaterialPropertyBlock)null)
        {
            Off = emissiveColor;
        }

        /// <summary>
        /// Retrieves the shared materials from the renderer.
        /// </summary>
        public Material[] Materials
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
            get
            {
                // The buffer must be created before first use; ToArray copies it, so each read
                // allocates a new array.
                RenderSource.GetSharedMaterials(_materialBuffer);
                return _materialBuffer.ToArray();
            }
        }
    }

    public static class MaterialUtils
    {
        /// <summary>
        /// The source colour at the given brightness amount (0 dark, 1 as recorded).
        /// </summary>
        public static IntensityAdjustment Intensity(Color source, float amount)
        {
            return new IntensityAdjustment(source, amount);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        public static int[] GetMaterialIndexesUsingProperty(
            Renderer renderer,
            string property,
            bool ignoreBlackColor = false)
        {
            return GetMaterialIndexesUsingProperty(renderer, Shader.PropertyToID(property), ignoreBlackColor);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        public static int[] GetMaterialIndexesUsingProperty(
            Renderer renderer,
            int propertyId,
            bool ignoreBlackColor = false)
        {
            // Counts first and then fills, so the result has exactly as many entries as matching
            // materials; both passes must use the same test.
            var materials = renderer.sharedMaterials;

            var indexesCount = 0;

            for (var i = 0; i < materials.Length; i++)
            {
                Material material = materials[i];

                // Null slots and materials without the color property are skipped; with
                // ignoreBlackColor, pure black colors are skipped as well.
                if (material != null
                    && material.HasColor(propertyId)
                    && (ignoreBlackColor == false || material.GetColor(propertyId) != Color.black))
                {
                    indexesCount += 1;
                }
            }

            var indexes = new int[indexesCount];
            var indexesIndex = 0;

            for (var i = 0; i < materials.Length; i++)
            {
                Material material = materials[i];

                if (material != null
                    && material.HasColor(propertyId)
                    && (ignoreBlackColor == false || material.GetColor(propertyId) != Color.black))
                {
                    indexes[indexesIndex++] = i;
                }
            }

            return indexes;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        public static Color[] GetPropertyColorsByIndexes(Renderer renderer, int propertyId, int[] indexes)
        {
            var materials = renderer.sharedMaterials;
            var propertyColors = new Color[indexes.Length];
            var valueIndex = 0;

            for (var i = 0; i < indexes.Length; i++)
            {
                var materialIndex = indexes[i];
                Material material = materials[materialIndex];

                // A null slot is skipped without moving the write position, so any later colors
                // shift down and the trailing entries stay default (clear black).
                if (material == null)
                {
                    continue;
                }

                propertyColors[valueIndex++] = material.GetColor(propertyId);
            }

            return propertyColors;
        }

        /// <summary>
        /// Update the Material data of renderers based on an effect style. Intended to be invoked every Update.
        /// </summary>
        /// <param name="rendererDataArray">An array of RendererData to update</param>
        /// <param name="propertyId">The property reference ID for the material's Color property in the shader</param>
        /// <param name="style">The selected style to apply to the renderers</param>
        /// <param name="amount">The indensity of the style to apply to the renderers</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        public static void UpdateRendererMaterials(
            List<RendererSourceData> rendererDataArray,
            int propertyId,
            LightFlickerEffect style, float amount)
        {
            foreach (var rendererSource in rendererDataArray)
            {
                var materials = rendererSource.Materials;

                for (var i = 0; i < rendererSource.MaterialIndexes.Length; i++)
                {
                    Material material =
                        materials[rendererSource.MaterialIndexes[i]];

                    // adjust intensity of the color based on the provided amount along with the style of increasing or decreasing the light.
                    IntensityAdjustment adjustment;
                    var sourceColor = rendererSource.OriginalMaterialColors[i];

                    // Weaken, Strengthen and None all scale by amount; any other value uses full
                    // intensity.
                    switch (style)
                    {
                        case LightFlickerEffect weaken when weaken == LightFlickerEffect.Weaken:
                            adjustment = Intensity(sourceColor, amount);
                            break;

                        case LightFlickerEffect strengthen when strengthen == LightFlickerEffect.Strengthen:
                            adjustment = Intensity(sourceColor, amount);
                            break;

                        case LightFlickerEffect none when none == LightFlickerEffect.None:
                            adjustment = Intensity(sourceColor, amount);
                            break;

                        default:
                            adjustment = Intensity(sourceColor, 1);
                            break;
                    }

                    var newColor = new Color(
                        adjustment.Red,
                        adjustment.Green,
                        adjustment.Blue,
                        adjustment.Alpha);

                    material.SetColor(propertyId, newColor);
                    // The emission color is written as well as the given property, so the glow
                    // changes with the base tint; the GI flag lets it count as emissive lighting.
                    material.EnableKeyword("_EmissionColor");
                    // Runs per material slot every call; the shared materials are changed, so
                    // every renderer using them is affected.
                    material.SetColor("_EmissionColor", newColor);
                    material.globalIlluminationFlags = MaterialGlobalIlluminationFlags.AnyEmissive;
                }
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        public static void UpdateRendererMaterials(
            List<RendererSourceData> rendererDataArray,
            string property,
            Color color)
        {
            UpdateRendererMaterials(rendererDataArray, Shader.PropertyToID(property), color);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        public static void UpdateRendererMaterials(List<RendererSourceData> rendererDataArray, int propertyId, Color color)
        {
            foreach (var rendererSource in rendererDataArray)
            {
                var materials = rendererSource.Materials;

                for (var i = 0; i < rendererSource.MaterialIndexes.Length; i++)
                {
                    Material material =
                        materials[rendererSource.MaterialIndexes[i]];

                    // adjust intensity of the color based on the provided amount along with the style of increasing or decreasing the light.
                    IntensityAdjustment adjustment;
                    var sourceColor = rendererSource.OriginalMaterialColors[i];
                    // This overload restores each slot's original color at full intensity; the
                    // color argument is not applied.
                    adjustment = Intensity(sourceColor, 1);


                    var newColor = new Color(
                        adjustment.Red,
                        adjustment.Green,
                        adjustment.Blue,
                        adjustment.Alpha);

                    material.SetColor(propertyId, newColor);
                    material.EnableKeyword("_EmissionColor");
                    material.SetColor("_EmissionColor", newColor);
                    material.globalIlluminationFlags = MaterialGlobalIlluminationFlags.AnyEmissive;
                }
            }
        }

        /// <summary>
        /// Update the Light data of renderers based on the amount for brightness. 
        /// </summary>
        /// <param name="lightDataArray">An array of LightData to update</param>
        /// <param name="amount">The indensity of the style to apply to the Source Lights</param>
        /// <param name="style">The selected style to apply to the renderers</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        public static void UpdateLights(LightSourceData[] lightDataArray, float amount, LightFlickerEffect style)
        {
            foreach (var lightSource in lightDataArray)
            {
                // Any amount of zero or less turns the light off completely rather than committing
                // a black color.
                lightSource.LightSource.enabled = !(amount <= 0);

                var adjustment = style switch
                {
                    var weaken when weaken == LightFlickerEffect.Weaken => Intensity(lightSource.OriginalLightColor, amount),
                    var strengthen when strengthen == LightFlickerEffect.Strengthen => Intensity(lightSource.OriginalLightColor, amount),
                    var none when none == LightFlickerEffect.None => Intensity(lightSource.OriginalLightColor, amount),
                    _ => Intensity(lightSource.OriginalLightColor, 1)
                };

                lightSource.Commit(adjustment.Red, adjustment.Green, adjustment.Blue);
            }
        }
    }
}
