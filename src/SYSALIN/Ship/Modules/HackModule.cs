namespace SYSALIN.Ship.Modules
{
    /// <summary>
    /// The module a crew hacks on a target object; it reports when the hack is complete.
    /// </summary>
    public class HackModule : CellModule
    {
        /// <summary>
        /// Set once the hack of this module has been completed.
        /// </summary>
        public bool HackComplete;

        public HackModule()
        {
            ModuleType = ModuleType.Hack;
        }
    }
}
