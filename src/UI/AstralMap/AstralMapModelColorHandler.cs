/*
 * Colors a model by difficulty. UpdateColor looks up the mapping with GetColor and writes the base
 * and emissive colors into the material of each renderer, except the cylinder renderer, which only
 * gets the emissive color through a reused property block. Reset fills the renderer list from the
 * children.
 */
using System;
using UnityEngine;

namespace UI.AstralMap
{
    public class AstralMapModelColorHandler : MonoBehaviour
    {
        [Serializable]
        public class DifficultyColorMapping
        {
            public DifficultyModifier DifficultyModifier;

            [ColorUsage(true, true)]
            public Color BaseColor;
            [ColorUsage(true, true)]
            public Color EmissiveColor;
        }

        /// <summary>
        /// May include the cylinder renderer, since Reset gathers every child renderer; UpdateColor
        /// treats that one differently.
        /// </summary>
        [SerializeField] public MeshRenderer[] renderers;
        [SerializeField] public DifficultyColorMapping[] colorMappings;

        public MeshRenderer cylinderModelRenderer;

        public const string MATERIAL_EMISSION_ID = "_EmissiveColor";
        public const string MATERIAL_BASE_ID = "_BaseColor";

        public MaterialPropertyBlock propertyBlock;

        public void Reset()
        {
            renderers = GetComponentsInChildren<MeshRenderer>();
        }

        public void UpdateColor(DifficultyModifier difficulty)
        {
            DifficultyColorMapping diff = GetColor(difficulty);

            // Without a mapping for the difficulty, every renderer keeps its colors.
            if (diff == null)
            {
                return;
            }

            foreach (MeshRenderer renderer in renderers)
            {
                if (renderer != cylinderModelRenderer)
                {
                    // Reading renderer.material gives this renderer its own material instance, so
                    // the new colors don't spread to other objects sharing the material.
                    renderer.material.color = diff.BaseColor;
                    renderer.material.SetColor("_EmissiveColor", diff.EmissiveColor);
                    renderer.material.SetColor("_BaseColor", diff.BaseColor);
                }
                else
                {
                    // Created once and reused on later calls.
                    if(propertyBlock == null)
                        propertyBlock = new();

                    propertyBlock.SetColor("_EmissiveColor", diff.EmissiveColor);
                    renderer.SetPropertyBlock(propertyBlock);
                }
            }
        }

        /// <summary>
        /// The first matching mapping wins; null when none matches.
        /// </summary>
        public DifficultyColorMapping GetColor(DifficultyModifier difficulty)
        {
            foreach (DifficultyColorMapping mapping in colorMappings)
            {
                if (mapping.DifficultyModifier == difficulty)
                {
                    return mapping;
                }
            }

            return null;
        }
    }
}
