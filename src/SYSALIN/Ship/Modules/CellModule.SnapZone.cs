namespace SYSALIN.Ship.Modules
{
    public partial class CellModule
    {
        /// <summary>
        /// The zone of the module that things snap into, and what is snapped there now.
        /// </summary>
        public ModuleSnapZone snapZone => new ModuleSnapZone(this);
    }

    /// <summary>
    /// What is snapped into a module: a chair (a ChairSnapZonable) when the module holds one, else
    /// nothing.
    /// </summary>
    public class ModuleSnapZone
    {
        public ModuleSnapZone(CellModule module)
        {
            var chair = module != null ? module.GetComponentInChildren<ChairBase>() : null;
            innerController = chair != null ? new ChairSnapZonable(chair) : null;
        }

        public object innerController { get; }
    }

    /// <summary>
    /// A chair as the thing snapped into a module.
    /// </summary>
    public class ChairSnapZonable
    {
        public ChairSnapZonable(ChairBase chair)
        {
            this.chair = chair;
        }

        public readonly ChairBase chair;
    }
}
