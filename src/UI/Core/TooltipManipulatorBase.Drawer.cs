namespace UI.Core
{
    /// <summary>
    /// The drawer of the tooltip element this manipulator shows.
    /// </summary>
    public partial class TooltipManipulatorBase<TooltipVEType, DataType>
    {
        private TooltipDrawer _tooltipDrawer;

        /// <summary>
        /// Made for the current tooltip element, and made again when that element changes.
        /// </summary>
        public TooltipDrawer tooltipDrawer
        {
            get
            {
                var element = toolTipElement;
                if (element == null)
                    return null;
                if (_tooltipDrawer == null || _tooltipDrawer.Element != element)
                    _tooltipDrawer = new TooltipDrawer(element);
                return _tooltipDrawer;
            }
        }
    }
}
