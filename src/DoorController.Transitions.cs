using System;
using SYSALIN.Ship.Hull;

public partial class DoorController
{
    /// <summary>
    /// Raised when a door this controller moved has finished opening or closing.
    /// </summary>
    public event Action<AbstractDoor> DoorTransitionFinished;

    public void OnDoorTransitionFinished(AbstractDoor door)
    {
        DoorTransitionFinished?.Invoke(door);
    }
}
