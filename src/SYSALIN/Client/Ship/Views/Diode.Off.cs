namespace SYSALIN.Client.Ship.Views
{
    public partial class Diode
    {
        /// <summary>
        /// Switches the diode off.
        /// </summary>
        public void SetOff() => SetPowerState(false);
    }
}
