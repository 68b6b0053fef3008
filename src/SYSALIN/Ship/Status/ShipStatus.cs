using SYSALIN.Ship.Status;
using UnityEngine;

/// <summary>
/// The status a ship shows its crew: the cruising mode it is in, none while it flies by hand.
/// One sits on each ship's object.
/// </summary>
public class ShipStatus : MonoBehaviour
{
    /// <summary>
    /// The cruising mode the ship is in; null while cruising is off.
    /// </summary>
    public CruisingModeStatus? Status;

    /// <summary>
    /// The status of the given ship, added to its object the first time it is asked for.
    /// </summary>
    public static ShipStatus Of(Component ship)
    {
        var status = ship.GetComponent<ShipStatus>();
        return status != null ? status : ship.gameObject.AddComponent<ShipStatus>();
    }
}
