using Gameplay.Power;

namespace SYSALIN.Ship.Modules
{
    /// <summary>
    /// A module's exposure to the heat of the power system that feeds it: the temperature rules
    /// reach the power system's atmosphere through it.
    /// </summary>
    public class ModuleShock
    {
        public readonly CellModule Module;

        public ModuleShock(CellModule module)
        {
            Module = module;
        }

        /// <summary>
        /// The power system the module draws from; null when it sits under none.
        /// </summary>
        public PowerSystem PowerSystem => Module != null ? Module.PowerSystem : null;
    }
}
