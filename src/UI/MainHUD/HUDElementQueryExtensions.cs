using UnityEngine.UIElements;

namespace UI.MainHUD
{
    /// <summary>
    /// Looks up the parts of a HUD element inside its container, as element queries do.
    /// </summary>
    public static class HUDElementQueryExtensions
    {
        public static T Q<T>(this HUDElement element, string name = null, string className = null) where T : VisualElement
        {
            return element == null || element.container == null ? null : element.container.Q<T>(name, className);
        }
    }
}
