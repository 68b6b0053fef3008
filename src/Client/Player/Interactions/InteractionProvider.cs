namespace Client.Player.Interactions
{
    using System;
    using SYSALIN.Client.Player.Interactions;
    using UnityEngine;

    /// <summary>
    /// Gives the context info of the object it sits on to its sibling components, and tells the
    /// HUD which interactable the local player hovers.
    /// </summary>
    public class InteractionProvider : MonoBehaviour
    {
        /// <summary>
        /// Raised with the interactable now hovered, or null when the hover ends.
        /// </summary>
        public static event Action<AbstractInteractable> HoveredChanged;

        /// <summary>
        /// Tells the HUD the interactable the local player now hovers (LocalPlayer's hover updates).
        /// </summary>
        public static void RaiseHoveredChanged(AbstractInteractable hovered) => HoveredChanged?.Invoke(hovered);

        [SerializeField]
        public ContextInfo ContextInfo;
    }
}
