namespace SYSALIN.Ship.Modules
{
    public partial class TacticalScannerModule
    {
        /// <summary>
        /// Whether the scanner dishes sweep; the mediator turns the dishes while it is set.
        /// </summary>
        public EventVariable<bool> IsScanning = new EventVariable<bool>();

        /// <summary>
        /// Sets the scanning state; listeners of IsScanning hear of a change.
        /// </summary>
        public void SetScanState(bool scanning)
        {
            IsScanning.Value = scanning;
        }
    }
}
