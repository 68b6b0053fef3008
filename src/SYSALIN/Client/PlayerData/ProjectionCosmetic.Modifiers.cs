using System.Collections.Generic;
using UnityEngine;

namespace SYSALIN.Client.PlayerData
{
    public partial class ProjectionCosmetic
    {
        /// <summary>
        /// Material slots the projection replaces; when null, slots are matched by material name.
        /// </summary>
        public List<int> indexes;

        /// <summary>
        /// The shader the projection copy uses where it is stencil-masked.
        /// </summary>
        [SerializeField] public Shader replacementProjectionShader;

        /// <summary>
        /// Initializes every modifier against the projection's material (the override, or the
        /// shared default).
        /// </summary>
        public void InitializeAnimationModifiers()
        {
            // The ProjectionMaterial getter initializes every modifier on each read.
            _ = ProjectionMaterial;
        }

        /// <summary>
        /// Lets every modifier update the material at its own rate.
        /// </summary>
        public void ApplyMaterialAnimationModifiers(Material material)
        {
            if (material == null || animationModifiers == null)
                return;
            foreach (var modifier in animationModifiers)
                modifier?.Update(ref material);
        }
    }
}
