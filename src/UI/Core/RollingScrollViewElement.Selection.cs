namespace UI.Core
{
    public partial interface RollingScrollViewElement
    {
        /// <summary>
        /// USS class of the entry's container whose children are the entry's icons and other
        /// elements, looked up by name when binding.
        /// </summary>
        const string ICON_RELATED = "rolling-scroll-view-icon-related";

        /// <summary>
        /// USS class of the entry's container whose text children are the entry's labels, looked
        /// up by name when binding.
        /// </summary>
        const string TEXT_LABEL = "rolling-scroll-view-text-label";

        /// <summary>
        /// Told when the list selects this entry.
        /// </summary>
        void OnSelected();

        /// <summary>
        /// Told when the list's selection leaves this entry.
        /// </summary>
        void OnDeselected();
    }
}
