using System;
using SYSALIN.Game;
using SYSALIN.Space;
using Code.Utilities.Attributes;

/// <summary>
/// Mirrors the ship's available or used power directly into Progress, and does so even while the
/// metric is inactive.
/// </summary>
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
    /// The first ship seen is cached, so a later ship-set event keeps that old ship and subscribes
    /// to it again.
    /// </summary>
    public void OnPlayerShipSet()
    {
        if (playerShip == null)
            playerShip = PlayerControlledShip.LocalPlayerShip;

        if (playerShip == null)
            return;

        playerShip.OnPowerUpdated += PowerChanged;
        PowerChanged();
    }

    public override void OnUnload()
    {
        PlayerEvents.OnPlayerShipSet -= OnPlayerShipSet;

        // Resolves the ship here as well, so it can unsubscribe even if no ship-set event ever
        // arrived.
        if (playerShip == null)
            playerShip = PlayerControlledShip.LocalPlayerShip;

        if (playerShip == null)
            return;

        playerShip.OnPowerUpdated -= PowerChanged;
    }

    public void PowerChanged()
    {
        if (CheckAvailablePower)
            Progress = playerShip.AvailablePower;
        else
            Progress = playerShip.UsedPower;
    }
}
