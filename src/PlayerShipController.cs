using System;
using UnityEngine;

/// <summary>
/// The player's own ship: its id, whether it is ready, and its systems by type. The first one
/// awake is the instance.
/// </summary>
public class PlayerShipController : MonoBehaviour
{
    public static PlayerShipController Instance { get; set; }

    public string ShipId;

    public bool IsShipReady { get; private set; }

    /// <summary>
    /// Raised once the ship is ready.
    /// </summary>
    public event Action OnShipReady;

    public void Awake()
    {
        if (Instance == null)
            Instance = this;
    }

    public void OnDestroy()
    {
        if (Instance == this)
            Instance = null;
    }

    /// <summary>
    /// Marks the ship ready and tells the listeners; later calls do nothing.
    /// </summary>
    public void SetShipReady()
    {
        if (IsShipReady)
            return;

        IsShipReady = true;
        OnShipReady?.Invoke();
    }

    /// <summary>
    /// The system of type T on the ship with the id; none when the ship or the system is missing.
    /// </summary>
    public static T GetShipSystem<T>(string shipId) where T : Component
    {
        var ship = ShipIdentifier.Find(shipId);
        return ship != null ? ship.GetComponentInChildren<T>() : null;
    }
}
