namespace SYSALIN.Ship.Modules
{
    public partial class CellModule
    {
        /// <summary>
        /// The module as constructed: the module itself.
        /// </summary>
        public CellModule ConstModule => this;
    }
}
