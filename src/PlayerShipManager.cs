/*
 * Scene singleton that holds the active player ship and the hull. Registering a ship also
 * broadcasts the change on ACTIVE_PLAYER_SHIP_CHANGED.
 */
using UnityEngine;

public partial class PlayerShipManager : MonoBehaviour
{
    public static PlayerShipManager Instance { get; set; }

    public PlayerShip ActivePlayerShip;

    public SYSALIN.Ship.Hull.ShipHull Hull;

    public void Awake()
    {
        if (Instance != null && Instance != this)
        {
            // A duplicate removes only this component, not its GameObject.
            Destroy(this);
        }
        else
        {
            Instance = this;
        }
    }

    public void RegisterPlayerShip(PlayerShip ship)
    {
        ActivePlayerShip = ship;
        PhotonEvents.ACTIVE_PLAYER_SHIP_CHANGED.Invoke(ship);
    }

    public void RegisterHull(SYSALIN.Ship.Hull.ShipHull hull)
    {
        Hull = hull;
    }
}
