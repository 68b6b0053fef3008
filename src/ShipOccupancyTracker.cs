using UnityEngine;

/// <summary>
/// Tracks the local player aboard a ship: LocalPlayer is set while the local player is aboard and
/// cleared when they leave.
/// </summary>
public class ShipOccupancyTracker : MonoBehaviour
{
    public ShipOccupant LocalPlayer;

    public void Board(ShipOccupant occupant)
    {
        LocalPlayer = occupant;
    }

    public void Leave(ShipOccupant occupant)
    {
        if (LocalPlayer == occupant)
        {
            LocalPlayer = null;
        }
    }
}
