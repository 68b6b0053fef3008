using System.Collections.Generic;
using UnityEngine;

namespace SYSALIN.Client.Player
{
    public partial class PlayerCharacterProjectionController
    {
        /// <summary>
        /// The renderers the projection shows on besides its own, each with its materials.
        /// </summary>
        public readonly Dictionary<Renderer, Material[]> materialRenderers = new Dictionary<Renderer, Material[]>();

        /// <summary>
        /// Takes the renderers (and their materials) that a worn item now shows on.
        /// </summary>
        public void SetMaterialRenderers(Dictionary<Renderer, Material[]> renderers)
        {
            materialRenderers.Clear();
            if (renderers == null)
            {
                return;
            }

            foreach (var pair in renderers)
            {
                materialRenderers[pair.Key] = pair.Value;
            }
        }

        /// <summary>
        /// Puts the projection material copy into those renderers' projection slots: the listed
        /// indexes of the projection, or else the slots whose material has the copy's name.
        /// </summary>
        public void UpdateMaterialIndex()
        {
            if (projectionMaterialCopy == null || projectionCosmeticData == null)
            {
                return;
            }

            foreach (var pair in materialRenderers)
            {
                var renderer = pair.Key;
                var materials = pair.Value;
                if (renderer == null || materials == null)
                {
                    continue;
                }

                for (int i = 0; i < materials.Length; i++)
                {
                    var replace = projectionCosmeticData.indexes != null
                        ? projectionCosmeticData.indexes.Contains(i)
                        : materials[i] != null && materials[i].name.Contains(projectionMaterialCopy.name);
                    if (replace)
                    {
                        materials[i] = projectionMaterialCopy;
                    }
                }

                renderer.materials = materials;
            }
        }
    }
}
