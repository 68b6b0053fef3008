using Gameplay.Power;

namespace SYSALIN.Ship.Modules
{
    public partial class CellModule
    {
        /// <summary>
        /// The power system the module's drain is connected to; null when it has none.
        /// </summary>
        public PowerPropagator cell => PowerDrain != null ? PowerDrain.Propagator : null;
    }
}
