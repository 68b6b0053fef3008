using System.Linq;
using SYSALIN.Ship.Modules;

namespace SYSALIN.Ship.Status
{
    public partial class ImpulseTravelEvent
    {
        /// <summary>
        /// The watched drive changed: its jump system's state is checked as a reported state
        /// change would be.
        /// </summary>
        public void OnImpulseChanged()
        {
            VoidDriveModule drive = shipStatus?.Cells.Modules.PowerDrainAdjustedModules
                .GetModulesOfType<VoidDriveModule>(ModuleState.On).FirstOrDefault();
            if (drive == null || drive.voidJumpSystem == null)
            {
                return;
            }

            OnPlayerShipVoidJumpStateChanged(drive.Parent, drive.voidJumpSystem.CurrentState, null);
        }
    }
}
