using UnityEngine;

namespace SYSALIN.Client.Combat
{
    /// <summary>
    /// Shared assets of the player's damage visuals: the material a hologram projection uses when
    /// its cosmetic sets none.
    /// </summary>
    public static class PlayerDamageUtility
    {
        public const string HOLOGRAM_PROJECTION_MATERIAL_PATH = "Materials/HologramProjection";

        private static Material _hologramProjectionDefaultMaterial;

        /// <summary>
        /// Loaded from the resources on first use; a plain material when the resources hold none.
        /// </summary>
        public static Material hologramProjectionDefaultMaterial
        {
            get
            {
                if (_hologramProjectionDefaultMaterial == null)
                {
                    _hologramProjectionDefaultMaterial = Resources.Load<Material>(HOLOGRAM_PROJECTION_MATERIAL_PATH)
                        ?? new Material(Shader.Find("Standard"));
                }

                return _hologramProjectionDefaultMaterial;
            }
            set => _hologramProjectionDefaultMaterial = value;
        }
    }
}
