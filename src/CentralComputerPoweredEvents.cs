/*
 * Relays changes from the ship's computer core, its hyperdrive's spacecraft drive and its
 * void-jump state machine to the OnPowerOn and OnPowerOff UnityEvents. Start hooks DelayedStart to
 * OnShipReady, but only when this transform's ship ID matches the PlayerShipController's ship.
 * OnEnable calls DelayedStart directly when the controller's ship is already ready, and it does
 * not check the ID. The isInitialized flag makes DelayedStart subscribe only once, whichever path
 * reaches it first.
 */
using UnityEngine;
using UnityEngine.Events;
using SYSALIN.Client.Ship;

using Gameplay.Ship;
using Gameplay.Ship.VoidJump;
using System.Runtime.CompilerServices;

/// <summary>
/// Call events at the power on and power off of the central computer
/// </summary>
public class CentralComputerPoweredEvents : MonoBehaviour
{
    public UnityEvent OnPowerOn;
    public UnityEvent OnPowerOff;
    public bool isInitialized = false;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Start()
    {
        // If no ship ID can be read from the transform, Start subscribes nothing, and only the
        // OnEnable path can initialize the component.
        if (ShipIdentifier.TryGetShipIdFromTransform(transform, out string myId))
        {
            if (PlayerShipController.Instance.ShipId == myId)
            {
                PlayerShipController.Instance.OnShipReady += DelayedStart;
            }
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnDestroy()
    {
        if (ShipIdentifier.TryGetShipIdFromTransform(transform, out string myId))
        {
            // Instance is null-checked here because the controller may already be destroyed during
            // teardown.
            if (PlayerShipController.Instance != null && PlayerShipController.Instance.ShipId == myId)
                PlayerShipController.Instance.OnShipReady -= DelayedStart;
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnEnable()
    {
        if (PlayerShipController.Instance && PlayerShipController.Instance.IsShipReady && !isInitialized)
        {
            DelayedStart();
        }
    }
    
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void DelayedStart()
    {
        if (isInitialized)
            return;
        
        isInitialized = true;

        // GetComponentInChildren searches this object and its active children, and it returns the
        // first ComputerCore found; with none, that source is skipped.
        ComputerCore computer = transform.GetComponentInChildren<ComputerCore>();

        if (computer)
        {
            computer.OnPowerChange += OnPowerStateChange;
        }

        if (ShipIdentifier.TryGetShipIdFromTransform(transform, out string shipId))
        {
            HyperdriveSystem hyperDriveSystem = PlayerShipController.GetShipSystem<HyperdriveSystem>(shipId);
            if (hyperDriveSystem)
            {
                // The drive's state changes feed the same handler, so a drive turning on raises
                // OnPowerOn just as the computer powering up does.
                SpacecraftDriveBase drive = hyperDriveSystem.drivesController.GetSpacecraftDrive();
                if (drive)
                    drive.OnStateChange += OnPowerStateChange;
            }
            
            VoidJumpSystem voidJumpSystem = PlayerShipController.GetShipSystem<VoidJumpSystem>(shipId);
            if (voidJumpSystem)
                voidJumpSystem.voidStateMachine.OnStateChanged += OnPowerStateChange;
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnPowerStateChange(bool isOn)
    {
        // true fires OnPowerOn and false fires OnPowerOff, so every source shares one on/off
        // meaning.
        if (isOn)
            OnPowerOn?.Invoke();
        else
            OnPowerOff?.Invoke();
    }
}
