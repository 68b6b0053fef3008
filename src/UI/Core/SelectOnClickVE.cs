using UnityEngine.UIElements;

namespace UI.Core
{
    /// <summary>
    /// A list entry that is selected when it is clicked or submitted: its keybind container takes
    /// the navigation submit and its keybind button the click.
    /// </summary>
    public class SelectOnClickVE : VisualElement
    {
        public const string KEYBIND_CONTAINER = "keybind-container";
        public const string KEYBIND = "keybind";
    }
}
