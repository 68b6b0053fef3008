using UnityEngine;
using UnityEngine.UIElements;

/// <summary>
/// Q on a component: looks in the visual tree of the UIDocument on the component's object (an
/// experience bar made for an element looks in that element).
/// </summary>
public static class ComponentQueryExtensions
{
    public static VisualElement Q(this Component component, string name = null, string className = null)
    {
        return Root(component)?.Q(name, className);
    }

    public static T Q<T>(this Component component, string name = null, string className = null) where T : VisualElement
    {
        return Root(component)?.Q<T>(name, className);
    }

    private static VisualElement Root(Component component)
    {
        if (component is RewardExpBar { _boundRoot: { } boundRoot })
            return boundRoot;
        UIDocument document = component != null ? component.GetComponent<UIDocument>() : null;
        return document != null ? document.rootVisualElement : null;
    }
}
