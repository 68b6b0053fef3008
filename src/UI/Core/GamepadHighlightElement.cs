using UnityEngine.UIElements;

namespace UI.Core
{
    /// <summary>
    /// An element the gamepad highlight can rest on; a layout places it where focus lands first.
    /// </summary>
    public class GamepadHighlightElement : VisualElement
    {
        public new class UxmlFactory : UxmlFactory<GamepadHighlightElement, UxmlTraits> { }

        public GamepadHighlightElement()
        {
            focusable = true;
        }
    }
}
