/*
 * Mirrors the local player's ship power into Progress, as either available power or used power. On
 * load it subscribes to ship-set events. Each event moves the power-update subscription to the
 * current ship and copies that ship's value at once; unload detaches from the ship seen last.
 */
using System;
using SYSALIN.Game;
using SYSALIN.Space;
using Code.Utilities.Attributes;

public class PlayerMetricShipPower : PlayerMetric
{
    [BoolToggleButtons("Available Power", "Used Power")]
    public bool CheckAvailablePower;

    public PlayerControlledShip playerShip;

    public override void OnLoad()
    {
        PlayerEvents.OnPlayerShipSet -= OnPlayerShipSet;
        PlayerEvents.OnPlayerShipSet += OnPlayerShipSet;
    }

    /// <summary>
    /// Each ship-set event leaves the ship seen before and follows the local player's ship now.
    /// </summary>
    public void OnPlayerShipSet()
    {
        // Unhooking the old ship first keeps a replaced ship from still writing Progress.
        if (playerShip != null)
            playerShip.OnPowerUpdated -= PowerChanged;
        playerShip = PlayerControlledShip.LocalPlayerShip;

        if (playerShip == null)
            return;

        playerShip.OnPowerUpdated += PowerChanged;
        // The immediate read makes Progress match the new ship without waiting for its next
        // update.
        PowerChanged();
    }

    public override void OnUnload()
    {
        PlayerEvents.OnPlayerShipSet -= OnPlayerShipSet;

        // If no ship was ever set, this falls back to the current local ship before unsubscribing;
        // removing a handler that was never added has no effect.
        if (playerShip == null)
            playerShip = PlayerControlledShip.LocalPlayerShip;

        if (playerShip == null)
            return;

        playerShip.OnPowerUpdated -= PowerChanged;
    }

    public void PowerChanged()
    {
        // Progress is overwritten rather than added to, so it can go down, and AddProgress's
        // active check does not apply.
        if (CheckAvailablePower)
            Progress = playerShip.AvailablePower;
        else
            Progress = playerShip.UsedPower;
    }
}
