namespace SYSALIN.Client.Player.Interactions
{
    public partial class AbstractInteractable
    {
        /// <summary>
        /// The last highlight state a subclass acted on, so it reacts to changes only.
        /// </summary>
        [System.NonSerialized]
        public bool _isHighlighted;
    }
}
