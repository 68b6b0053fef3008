namespace SYSALIN.Space
{
    /// <summary>
    /// A drone's open-throttle steering: the object it orbits at full speed.
    /// </summary>
    public class DroneThrottleHandler
    {
        public OrbitObject orbitTarget;
    }
}
