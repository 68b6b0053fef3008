using UnityEngine;

namespace SYSALIN.Ship.Object
{
    /// <summary>
    /// Tints a build preview's renderer by whether the space it covers is free: the valid
    /// material when nothing on the blocking layers overlaps its bounds, else the invalid one.
    /// </summary>
    public class RenderModifier : MonoBehaviour
    {
        public Renderer Target;
        public Material ValidMaterial;
        public Material InvalidMaterial;
        public LayerMask BlockingLayers;

        /// <summary>
        /// The result of the last UpdateValidity.
        /// </summary>
        public bool IsValid { get; private set; } = true;

        /// <summary>
        /// Checks the renderer's bounds against the blocking layers and sets its material.
        /// </summary>
        public void UpdateValidity()
        {
            var target = Target != null ? Target : GetComponent<Renderer>();
            if (target == null)
                return;

            var bounds = target.bounds;
            IsValid = !Physics.CheckBox(bounds.center, bounds.extents, Quaternion.identity, BlockingLayers);

            var material = IsValid ? ValidMaterial : InvalidMaterial;
            if (material != null)
                target.sharedMaterial = material;
        }
    }
}
