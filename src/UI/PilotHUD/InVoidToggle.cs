using UnityEngine.UIElements;

namespace UI.PilotHUD
{
    /// <summary>
    /// A HUD element that changes its look when the ship goes into or out of the void (the others
    /// are dimmed instead): it carries the in-void class while the ship is in the void.
    /// </summary>
    public class InVoidToggle : VisualElement
    {
        public const string IN_VOID_STATE = "in-void";

        /// <summary>Whether the element shows the in-void look.</summary>
        public bool IsInVoid { get; private set; }

        /// <summary>Puts the in-void look on or off.</summary>
        public void Toggle(bool inVoid)
        {
            IsInVoid = inVoid;
            EnableInClassList(IN_VOID_STATE, inVoid);
        }
    }
}
