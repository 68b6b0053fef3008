namespace Client.Player.Interactions
{
    using SYSALIN.Client.Player.Interactions;
    using UnityEngine;
    using UnityEngine.UIElements;

    /// <summary>
    /// InteractionInfo's reticle: the interaction mode it belongs to, the reticle it shows, its
    /// key bind and whether it shows the hold progress.
    /// </summary>
    public partial class InteractionInfo
    {
        /// <summary>
        /// The interaction mode this info is shown in.
        /// </summary>
        [SerializeField]
        public InteractionMode interactionMode;

        /// <summary>
        /// Whether the reticle shows the progress of a held key bind.
        /// </summary>
        [SerializeField]
        public bool showProgress;

        /// <summary>
        /// The key bind the interaction runs on.
        /// </summary>
        [SerializeField]
        public InputActionBinding _keybind = new InputActionBinding();

        /// <summary>
        /// The template of the reticle the HUD shows for this interaction.
        /// </summary>
        [SerializeField]
        public VisualTreeAsset reticleTemplate;

        /// <summary>
        /// A new copy of the reticle, for the HUD to add; null when the info has no reticle.
        /// </summary>
        public VisualElement GetReticleClone()
        {
            return reticleTemplate != null ? reticleTemplate.Instantiate() : null;
        }
    }
}
