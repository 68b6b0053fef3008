using UnityEngine;

namespace Lore.Codex
{
    /// <summary>
    /// The sprite an icon field shows.
    /// </summary>
    public static class SpriteAssetExtensions
    {
        /// <summary>
        /// The sprite, or null where it is missing or destroyed, so a style set from it shows no image.
        /// </summary>
        public static Sprite GetSpriteAsset(this Sprite sprite)
        {
            return sprite != null ? sprite : null;
        }
    }
}
