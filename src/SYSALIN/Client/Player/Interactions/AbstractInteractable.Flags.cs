namespace SYSALIN.Client.Player.Interactions
{
    public partial class AbstractInteractable
    {
        /// <summary>
        /// Whether the interactable may be used; subclasses set it once they are ready.
        /// </summary>
        [System.NonSerialized]
        public bool _isInteractable;

        /// <summary>
        /// The last highlight state a subclass acted on, so it reacts to changes only.
        /// </summary>
        [System.NonSerialized]
        public bool _isHighlighted;
    }
}
