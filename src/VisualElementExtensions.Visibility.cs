using UnityEngine.UIElements;

public static partial class VisualElementExtensions
{
    /// <summary>
    /// Shows the element, or hides it and takes it out of the layout.
    /// </summary>
    public static void SetVisible(this VisualElement ve, bool visible)
    {
        ve.style.display = visible ? DisplayStyle.Flex : DisplayStyle.None;
    }

    public static void Show(this VisualElement ve) => ve.SetVisible(true);

    public static void Hide(this VisualElement ve) => ve.SetVisible(false);

    /// <summary>
    /// Hides the element but keeps its place in its container, so the siblings do not move.
    /// </summary>
    public static void HideInContainer(this VisualElement ve)
    {
        ve.style.visibility = Visibility.Hidden;
    }

    public static void ShowInContainer(this VisualElement ve)
    {
        ve.style.visibility = Visibility.Visible;
    }

    public static void SetOpacity(this VisualElement ve, float opacity)
    {
        ve.style.opacity = opacity;
    }

    /// <summary>
    /// Whether the element's own inline style shows it: neither left out of the layout nor hidden.
    /// </summary>
    public static bool IsVisible(this VisualElement ve)
    {
        return ve.style.display.value != DisplayStyle.None && ve.style.visibility.value != Visibility.Hidden;
    }

    /// <summary>
    /// Whether the element's inline display puts it in the layout.
    /// </summary>
    public static bool GetDisplay(this VisualElement ve)
    {
        return ve.style.display.value != DisplayStyle.None;
    }

    /// <summary>
    /// Adds the classes and hands the element back, for building elements in one expression.
    /// </summary>
    public static T AddClasses<T>(this T ve, params string[] classNames) where T : VisualElement
    {
        foreach (var className in classNames)
        {
            ve.AddToClassList(className);
        }
        return ve;
    }

    /// <summary>
    /// Takes the state class off the element.
    /// </summary>
    public static void RemoveState(this VisualElement ve, string state)
    {
        ve.RemoveFromClassList(state);
    }

    /// <summary>
    /// Shows the current locale's text of the key.
    /// </summary>
    public static void SetLocalizedText(this TextElement label, string key)
    {
        label.text = key.Localize();
    }

    public static void SetTranslatedText(this TextElement label, string key) => label.SetLocalizedText(key);
}
