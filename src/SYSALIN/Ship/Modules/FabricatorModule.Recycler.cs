namespace SYSALIN.Ship.Modules
{
    public partial class FabricatorModule
    {
        /// <summary>
        /// The recycler beside this fabricator's printer.
        /// </summary>
        public CarryableRecycler carryableRecycler = new CarryableRecycler();
    }
}
