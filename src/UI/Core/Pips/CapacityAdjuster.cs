using SYSALIN.Ship.Modules;

namespace UI.Core
{
    /// <summary>
    /// The coolant a module gets from its surroundings, as the stat rows show it.
    /// </summary>
    public static class CapacityAdjuster
    {
        /// <summary>
        /// Coolant taken in by convection from the given coolant source; 0 without a module.
        /// </summary>
        public static float GetConvectionCoolant(CellModule module, int coolantIndex)
        {
            return module != null ? module.CurrentStats.GetCoolantEffect(coolantIndex) : 0f;
        }

        /// <summary>
        /// Coolant given off by radiation; 0 without a module.
        /// </summary>
        public static float GetConductionRadiant(CellModule module)
        {
            return module != null ? module.CurrentStats.GetRadiativeCoolant() : 0f;
        }
    }
}
