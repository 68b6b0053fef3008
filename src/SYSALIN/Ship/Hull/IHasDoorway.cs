using System;

namespace SYSALIN.Ship.Hull
{
    /// <summary>
    /// Something with a doorway that tells when the doorway is ready to be used.
    /// </summary>
    public interface IHasDoorway
    {
        event Action OnDoorwayBecameReady;
    }
}
