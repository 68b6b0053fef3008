using System;

namespace SYSALIN.Ship.Status
{
    /// <summary>
    /// A ship status that tells when the ship arrives near a sun and, by warning index, when the
    /// heat there climbs.
    /// </summary>
    public interface INearSunOrbitHandlers
    {
        event Action ArrivedAtSun;
        event Action<int> NearSunTemperatureWarning;
    }
}
