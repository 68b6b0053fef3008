namespace SYSALIN.Ship.Modules
{
    /// <summary>
    /// A module that starts the docking; it can be set to power on once docking is done.
    /// </summary>
    public class BeginDockingModule : CellModule
    {
        public bool PowerOnAfterDocking;

        public void TurnOn()
        {
            IsOn = true;
        }

        /// <summary>
        /// Turns this module off, leaving the modules it powers as they are.
        /// </summary>
        public void TurnOffNonRecursive()
        {
            IsOn = false;
        }
    }
}
