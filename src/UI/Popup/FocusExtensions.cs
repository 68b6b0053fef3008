using UnityEngine.UIElements;

namespace UI.Popup
{
    /// <summary>
    /// Takes the focus away from an element after it was used, e.g. a popup's button.
    /// </summary>
    public static class FocusExtensions
    {
        public static void Unfocus(this Focusable element)
        {
            element.Blur();
        }
    }
}
