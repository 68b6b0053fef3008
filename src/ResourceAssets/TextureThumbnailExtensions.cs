using UnityEngine;

namespace ResourceAssets
{
    /// <summary>
    /// Thumbnails of textures for asset icons.
    /// </summary>
    public static class TextureThumbnailExtensions
    {
        /// <summary>The texture itself when it is a 2D texture; null for other kinds, which have no 2D thumbnail.</summary>
        public static Texture2D GetThumbnailAsTexture2D(this Texture texture)
        {
            return texture as Texture2D;
        }
    }
}
