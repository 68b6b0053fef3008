using SYSALIN.Ship.Modules;
using UnityEngine.UIElements;

namespace UI.Core
{
    /// <summary>
    /// Panel of the current cell's module values; its helpers give the coolant values the stat
    /// rows multiply with.
    /// </summary>
    public class CurrentCellInfoVE : VisualElement
    {
        /// <summary>
        /// Coolant from the environment outside the cell.
        /// </summary>
        public static float GetConvectionCoolant(CellModule module)
        {
            return CapacityAdjuster.GetConvectionCoolant(module, Gameplay.Enviroment.Environment.ExternalCoolantIndex);
        }

        public static float GetConductionRadiant(CellModule module)
        {
            return CapacityAdjuster.GetConductionRadiant(module);
        }
    }
}
