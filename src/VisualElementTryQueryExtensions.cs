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
}
