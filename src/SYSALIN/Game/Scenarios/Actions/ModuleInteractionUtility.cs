using UnityEngine;

namespace SYSALIN.Game.Scenarios.Actions
{
    /// <summary>
    /// Sits on a part of a cell module and says whether that part can be used. A part with a target
    /// block (the collider players interact with) is switched on or off through it; a part without one
    /// keeps whether it is highlighted for module and for crew interaction.
    /// </summary>
    public class ModuleInteractionUtility : MonoBehaviour
    {
        public Collider targetBlock;

        public bool HighlightedForModules { get; private set; } = true;

        public bool HighlightedForCrew { get; private set; } = true;

        public bool InteractionEnabled { get; private set; } = true;

        public void SetHighlightedForModules(bool highlighted)
        {
            HighlightedForModules = highlighted;
        }

        public void SetHighlightedForCrew(bool highlighted)
        {
            HighlightedForCrew = highlighted;
        }

        /// <summary>
        /// Switches the target block's collider, so the part can or can no longer be interacted with.
        /// </summary>
        public void SetInteractionEnabled(bool interactionEnabled)
        {
            InteractionEnabled = interactionEnabled;
            if (targetBlock != null)
                targetBlock.enabled = interactionEnabled;
        }
    }
}
