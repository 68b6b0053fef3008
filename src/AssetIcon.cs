using UnityEngine;

/// <summary>
/// Makes the icons that assets show in lists from their textures.
/// </summary>
public static class AssetIcon
{
    /// <summary>
    /// A sprite covering the whole texture, centred; null when there is no texture.
    /// </summary>
    public static Sprite SpriteForTexture(Texture2D texture)
    {
        if (texture == null)
        {
            return null;
        }
        return Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
    }
}
