using System;

namespace SYSALIN.Ship.Status
{
    /// <summary>
    /// A ship status that tells when the ship arrives in a radiation-pulse orbit and when a pulse
    /// builds up; the flag says whether the warning holds.
    /// </summary>
    public interface IRadiationPulseOrbitHandlers
    {
        event Action<bool> ArrivedAtRadiation;
        event Action<bool> RadiationBuildupWarning;
    }
}
