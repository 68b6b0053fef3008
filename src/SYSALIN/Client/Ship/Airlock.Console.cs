using SYSALIN.Ship.Hull;

namespace SYSALIN.Client.Ship
{
    public partial class Airlock
    {
        /// <summary>
        /// Opens the outer door (open_airlock).
        /// </summary>
        public void SetToOpen() => SetDoorOpen(AirlockDoorType.Outer, true);

        /// <summary>
        /// Closes both doors (close_airlocks).
        /// </summary>
        public void SetToClose()
        {
            SetDoorOpen(AirlockDoorType.Inner, false);
            SetDoorOpen(AirlockDoorType.Outer, false);
        }
    }
}
