namespace SYSALIN.Ship.Modules
{
    public partial class CellModule
    {
        public CellModuleContext _cellModuleContext;

        /// <summary>
        /// The state the module shares with the parts that work for it; made on first use.
        /// </summary>
        public CellModuleContext CellModuleContext => _cellModuleContext ??= new CellModuleContext();
    }
}
