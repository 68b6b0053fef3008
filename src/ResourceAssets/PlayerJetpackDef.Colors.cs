using UnityEngine;

namespace ResourceAssets
{
    public partial class PlayerJetpackDef
    {
        /// <summary>
        /// The jetpack's colours: its base and its two accents.
        /// </summary>
        public Color baseColor = Color.white;
        public Color accentSecondaryColor = Color.white;
        public Color accentTertiaryColor = Color.white;
    }
}
