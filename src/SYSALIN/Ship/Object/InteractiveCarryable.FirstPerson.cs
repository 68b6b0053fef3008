using UnityEngine;

namespace SYSALIN.Ship.Object
{
    public abstract partial class InteractiveCarryable
    {
        /// <summary>
        /// Whether the carryable's own model is hidden while a player animates it.
        /// </summary>
        public bool IsFirstPersonModelHidden { get; private set; }

        /// <summary>
        /// Hides or shows the renderers of the carryable's model, so that the item the player's
        /// animator holds is seen instead.
        /// </summary>
        public void HideFirstPersonModel(bool hide)
        {
            IsFirstPersonModelHidden = hide;
            foreach (var modelRenderer in GetComponentsInChildren<Renderer>(true))
            {
                modelRenderer.enabled = !hide;
            }
        }
    }
}
