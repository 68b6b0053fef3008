using System;
using System.Collections.Generic;
using UnityEngine;

namespace ResourceAssets
{
    /// <summary>
    /// Shader checks and the fallback rig that gives a material a template's shader while it keeps
    /// its own texture.
    /// </summary>
    public static class MaterialRigExtensions
    {
        /// <summary>
        /// The list's items as a span (over a copy).
        /// </summary>
        public static Span<T> AsSpan<T>(this List<T> list)
        {
            return list == null ? Span<T>.Empty : list.ToArray().AsSpan();
        }

        /// <summary>
        /// Whether the material uses one of the shaders given.
        /// </summary>
        public static bool MatchAnyShaders(this Material material, Span<Shader> shaders)
        {
            if (material == null)
            {
                return false;
            }
            foreach (var shader in shaders)
            {
                if (shader != null && material.shader == shader)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Gives the material the template's shader and properties, keeping the texture it holds
        /// under the property named; false without a template.
        /// </summary>
        public static bool TryInitAdvancedFakeMaterialRig(this Material material, Material template, string textureProperty)
        {
            if (material == null || template == null)
            {
                return false;
            }
            var property = string.IsNullOrEmpty(textureProperty) ? "_MainTex" : textureProperty;
            var texture = material.HasProperty(property) ? material.GetTexture(property) : material.mainTexture;
            material.shader = template.shader;
            material.CopyPropertiesFromMaterial(template);
            if (texture != null)
            {
                material.SetTexture(property, texture);
            }
            return true;
        }
    }
}
