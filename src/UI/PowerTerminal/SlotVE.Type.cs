namespace UI.PowerTerminal
{
    public partial class SlotVE
    {
        /// <summary>
        /// The kind of slot, with the style categories it is shown with.
        /// </summary>
        public SlotType type = new SlotType();
    }
}
