using UnityEngine;

namespace UI.ObjectMarker
{
    /// <summary>
    /// On an orbit object of a custom game: the assets it shows instead of its object's own.
    /// </summary>
    public class CustomGameAssetReferenceHolder : MonoBehaviour
    {
        /// <summary>
        /// The assets shown when the custom game sets none of its own.
        /// </summary>
        [System.Serializable]
        public class AssetDefaults
        {
            public Sprite MarkerIcon;
        }

        public AssetDefaults DefaultValues = new AssetDefaults();
    }
}
