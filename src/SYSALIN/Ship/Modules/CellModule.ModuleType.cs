namespace SYSALIN.Ship.Modules
{
    public partial class CellModule
    {
        /// <summary>
        /// The module's kind; None for a module of no particular kind.
        /// </summary>
        public virtual ShipModuleType ShipModuleType => ShipModuleType.None;
    }
}
