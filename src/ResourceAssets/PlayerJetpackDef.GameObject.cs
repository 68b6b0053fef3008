using UnityEngine;

namespace ResourceAssets
{
    public partial class PlayerJetpackDef
    {
        /// <summary>
        /// The jetpack's visuals object, or null when it has none.
        /// </summary>
        public GameObject _GameObject => JetpackVisuals != null ? JetpackVisuals.gameObject : null;

        /// <summary>
        /// True for a jetpack that is there, as Unity objects test.
        /// </summary>
        public static implicit operator bool(PlayerJetpackDef jetpack) => jetpack != null;
    }
}
