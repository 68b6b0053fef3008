using System;
using SYSALIN.Ship.Hull;

namespace SYSALIN.Ship.Status
{
    /// <summary>
    /// A ship status that tells when one of the ship's doors opens or closes.
    /// </summary>
    public interface IDoorEventHandlers
    {
        event Action<AbstractDoor> DoorOpened;
        event Action<AbstractDoor> DoorClosed;
    }
}
