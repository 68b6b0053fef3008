using Gameplay.Power;

namespace SYSALIN.Ship.Modules
{
    /// <summary>
    /// A vent: a power propagator that also raises a composite wreck's hardware amount when its node is
    /// set up.
    /// </summary>
    public class VentModule : PowerPropagator
    {
    }
}
