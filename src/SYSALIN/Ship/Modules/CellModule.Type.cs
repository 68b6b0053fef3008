namespace SYSALIN.Ship.Modules
{
    public partial class CellModule
    {
        /// <summary>
        /// The helm is the ship's bridge; every other module is a standard one.
        /// </summary>
        public CellModuleType Type => this is Helm ? CellModuleType.Bridge : CellModuleType.Standard;
    }
}
