using System.Collections.Generic;
using System.Linq;
using SYSALIN.Ship.Modules;

/// <summary>
/// The ship's cells and the modules built in them, as status events look them up.
/// </summary>
public partial class ShipStatus
{
    /// <summary>
    /// The cells of the ship this status sits on.
    /// </summary>
    public CellSet Cells => _cells ??= new CellSet(this);

    public CellSet _cells;

    /// <summary>
    /// A ship's cells: the modules built in them.
    /// </summary>
    public class CellSet
    {
        public readonly ModuleSet Modules;

        public CellSet(ShipStatus owner)
        {
            Modules = new ModuleSet(owner);
        }
    }

    /// <summary>
    /// A ship's modules, grouped as the status events ask for them.
    /// </summary>
    public class ModuleSet
    {
        /// <summary>
        /// The modules whose power drain counts in the ship's power system.
        /// </summary>
        public readonly ModuleList PowerDrainAdjustedModules;

        public ModuleSet(ShipStatus owner)
        {
            PowerDrainAdjustedModules = new ModuleList(owner, module => !module.AvoidRegisteringPowerStat);
        }
    }

    /// <summary>
    /// The modules under the ship's object that pass a filter, looked up on each call.
    /// </summary>
    public class ModuleList
    {
        public readonly ShipStatus Owner;
        public readonly System.Func<CellModule, bool> Filter;

        public ModuleList(ShipStatus owner, System.Func<CellModule, bool> filter)
        {
            Owner = owner;
            Filter = filter;
        }

        /// <summary>
        /// The modules of type T in the given state; none while the status has no object.
        /// </summary>
        public IEnumerable<T> GetModulesOfType<T>(ModuleState state) where T : CellModule
        {
            if (Owner == null)
            {
                return Enumerable.Empty<T>();
            }

            return Owner.GetComponentsInChildren<T>()
                .Where(module => Filter(module) && module.CurrentState == state);
        }
    }
}
