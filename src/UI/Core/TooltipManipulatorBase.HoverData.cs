namespace UI.Core
{
    public partial class TooltipManipulatorBase<TooltipVEType, DataType>
    {
        /// <summary>
        /// The data the tooltip shows (Data under the name the menus use).
        /// </summary>
        public DataType hoverData
        {
            get => Data;
            set => Data = value;
        }
    }
}
