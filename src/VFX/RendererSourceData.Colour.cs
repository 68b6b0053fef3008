using System.Collections.Generic;
using UnityEngine;

namespace VFX
{
    public partial class RendererSourceData
    {
        private static readonly int EmissiveColorId = Shader.PropertyToID("_EmissiveColor");

        /// <summary>
        /// Records the renderer's emissive materials; with ignoreBlackColor, those whose emissive
        /// colour is black are left out.
        /// </summary>
        public RendererSourceData(Renderer renderer, bool ignoreBlackColor) : this(renderer, (MaterialPropertyBlock)null)
        {
            if (ignoreBlackColor && renderer != null)
            {
                MaterialIndexes = MaterialUtils.GetMaterialIndexesUsingProperty(renderer, EmissiveColorId, true);
                OriginalMaterialColors = MaterialUtils.GetPropertyColorsByIndexes(renderer, EmissiveColorId, MaterialIndexes);
                Off = OriginalMaterialColors.Length > 0 ? OriginalMaterialColors[0] : Color.black;
            }
        }

        /// <summary>
        /// The renderer's materials that carry an emissive colour, in the order of MaterialIndexes.
        /// </summary>
        public List<Material> MaterialSourceDatas
        {
            get
            {
                var result = new List<Material>();
                if (RenderSource == null)
                {
                    return result;
                }

                var materials = RenderSource.sharedMaterials;
                foreach (var index in MaterialIndexes)
                {
                    if (index < materials.Length && materials[index] != null)
                    {
                        result.Add(materials[index]);
                    }
                }

                return result;
            }
        }

        /// <summary>
        /// Writes the emissive colour through the property block; with keepIntensity the colour is
        /// scaled to the brightness the renderer had when recorded.
        /// </summary>
        public void ChangeMaterialsColour(Color colour, bool keepIntensity)
        {
            if (RenderSource == null)
            {
                return;
            }

            if (keepIntensity)
            {
                float intensity = Mathf.Max(Off.r, Mathf.Max(Off.g, Off.b));
                colour = new Color(colour.r * intensity, colour.g * intensity, colour.b * intensity, colour.a);
            }

            MaterialPropertyBlock.SetColor(EmissiveColorId, colour);
            RenderSource.SetPropertyBlock(MaterialPropertyBlock);
        }
    }
}
