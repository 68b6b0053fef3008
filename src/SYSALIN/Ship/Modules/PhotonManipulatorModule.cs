using SYSALIN.Ship.Hull;

namespace SYSALIN.Ship.Modules
{
    /// <summary>
    /// A module that works the photon cells put into its socket.
    /// </summary>
    public class PhotonManipulatorModule : CellModule
    {
        public CarryablesSocket carryablesSocket => GetComponentInChildren<CarryablesSocket>(true);
    }
}
