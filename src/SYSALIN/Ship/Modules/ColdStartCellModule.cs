using SYSALIN.Ship.Hull;

namespace SYSALIN.Ship.Modules
{
    /// <summary>
    /// A module fed through a socket that may need a manual cold start, and whose extended
    /// functions are switched by flags.
    /// </summary>
    public abstract class ColdStartCellModule : CellModule
    {
        public bool ManualColdStartRequired;

        /// <summary>
        /// Set when the module has been asked to turn on.
        /// </summary>
        public bool turnOnRequested;

        /// <summary>
        /// The extended functions switched on, one bit each.
        /// </summary>
        public int ExtendedFunctionFlags;

        public CarryablesSocket carryablesSocket => GetComponentInChildren<CarryablesSocket>(true);

        public void ClearExtendedFunctionFlags()
        {
            ExtendedFunctionFlags = 0;
        }
    }
}
