using ResourceAssets;
using UnityEngine.UIElements;

/// <summary>
/// Element lookups that report whether they found anything, and icons from asset info.
/// </summary>
public static class VisualElementTryQueryExtensions
{
    /// <summary>
    /// The target itself when it is a T, else its first T descendant.
    /// </summary>
    public static bool TryQuery<T>(this IEventHandler target, out T found) where T : VisualElement
    {
        found = target as T ?? (target as VisualElement)?.Q<T>();
        return found != null;
    }

    /// <summary>
    /// The asset's icon as the element's background; no icon clears it.
    /// </summary>
    public static void SetBackgroundImage(this VisualElement element, IResourceAssetContextInfo info)
    {
        element.style.backgroundImage = info?.Icon != null ? new StyleBackground(info.Icon) : new StyleBackground(StyleKeyword.Null);
    }

    /// <summary>
    /// The texture as the element's background; null clears it.
    /// </summary>
    public static void SetBackgroundImage(this VisualElement element, UnityEngine.Texture2D texture)
    {
        element.style.backgroundImage = texture != null ? new StyleBackground(texture) : new StyleBackground(StyleKeyword.Null);
    }

    /// <summary>
    /// Puts the inline values an animation drives (opacity, scale, background tint) to the keyword;
    /// StyleKeyword.Null hands them back to the style sheets.
    /// </summary>
    public static void SetInlineStyle(this VisualElement element, StyleKeyword keyword)
    {
        element.style.opacity = keyword;
        element.style.scale = keyword;
        element.style.unityBackgroundImageTintColor = keyword;
    }
}
