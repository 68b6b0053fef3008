using UnityEngine;

/// <summary>
/// A player aboard a ship: the ship they are in.
/// </summary>
public class ShipOccupant : MonoBehaviour
{
    public GameObject playerShip;
}
