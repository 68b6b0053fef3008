using SYSALIN.Ship.Hull;

namespace SYSALIN.Ship.Modules
{
    public partial class CellModule
    {
        /// <summary>
        /// The module's name as the console commands match it.
        /// </summary>
        public string ModuleName => name;

        public bool powered => _currentState == ModuleState.On;

        /// <summary>
        /// Actions a pilot seat maps to this module's tap, double tap and long press (0: none).
        /// </summary>
        public int SingleTapAction;
        public int DoubleTapAction;
        public int LongPressAction;
        public int ActionsTriggered;
        public bool HologramActive;
        public Cell ModuleBaseCell;

        public SectorCellBinding BoundSectorCell = new SectorCellBinding();

        public void SetPower(bool on) => SetPowerState(on);

        public void PowerOn() => SetPowerState(true);

        public void PowerOff() => SetPowerState(false);

        public void TogglePower() => SetPowerState(!powered);

        public void TriggerModuleAction()
        {
            if (powered)
            {
                ActionsTriggered++;
            }
        }

        public void ActivateHologram(bool active) => HologramActive = active;

        public void ActivateModuleBase(GridCell cell) => ModuleBaseCell = cell != null && cell.Module != null ? cell.Module.myShipCell : null;
    }
}
