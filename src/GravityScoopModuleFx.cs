/*
 * Relays a gravity scoop module's socket-full and power events to UnityEvents that effects can be
 * wired to in the inspector. Listeners are added in Start and removed in OnDestroy, so the module
 * reference must be set before Start.
 */
using SYSALIN.Ship.Modules;
using Sirenix.Utilities;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Serialization;

public class GravityScoopModuleFx : MonoBehaviour
{
    public GravityScoopModule GravityScoop;
    public UnityEvent GravityScoopSocketsFull;
    public UnityEvent GravityScoopSocketsNotFull;
    public UnityEvent GravityScoopPoweredOn;
    public UnityEvent GravityScoopPoweredOff;

    public void Start()
    {
        GravityScoop.OnSocketsFull.AddListener(OnSocketsFull);
        GravityScoop.OnSocketsNotFull.AddListener(OnSocketsNotFull);
        ((CellModule)GravityScoop).OnPowerStateChanged += OnPowerChanged;
    }

    public void OnDestroy()
    {
        GravityScoop.OnSocketsFull.RemoveListener(OnSocketsFull);
        GravityScoop.OnSocketsNotFull.RemoveListener(OnSocketsNotFull);
        ((CellModule)GravityScoop).OnPowerStateChanged -= OnPowerChanged;
    }

    public void OnSocketsFull()
    {
        GravityScoopSocketsFull.Invoke();
    }

    public void OnSocketsNotFull()
    {
        GravityScoopSocketsNotFull.Invoke();
    }
    
    /// <summary>
    /// Splits the single power flag into separate on and off events.
    /// </summary>
    public void OnPowerChanged(bool isPoweredOn)
    {
        if (isPoweredOn)
        {
            GravityScoopPoweredOn.Invoke();
        }
        else
        {
            GravityScoopPoweredOff.Invoke();
        }
    }
}
