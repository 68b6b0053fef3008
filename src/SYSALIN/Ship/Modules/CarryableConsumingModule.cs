using SYSALIN.Ship.Hull;

namespace SYSALIN.Ship.Modules
{
    /// <summary>
    /// A module that uses up the carryables put into its socket.
    /// </summary>
    public class CarryableConsumingModule : CellModule
    {
        public CarryablesSocket socket => GetComponentInChildren<CarryablesSocket>(true);
    }
}
