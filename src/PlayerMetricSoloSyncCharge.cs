/*
 * Adds one progress each time the void drive sync status becomes Synced on the charge current in
 * the active sector's crisis. The charge is read at load, so a charge that starts later is not
 * watched until the next load.
 */
using SYSALIN.Ship.Modules;
using SYSALIN.Space;

public class PlayerMetricSoloSyncCharge : PlayerMetric
{
    public override void OnLoad()
    {
        StarSystem.Charge currentCharge = SYSALIN.Game.Scenarios.GameSessionSectorManager.Instance.CurrentSector.StarSystem.CurrentCrisis.CurrentCharge;
        // Without a current charge, nothing is subscribed.
        if (currentCharge != null)
        {
            currentCharge.OnSyncStatusChanged -= OnVoidDriveSyncStatusChanged;
            currentCharge.OnSyncStatusChanged += OnVoidDriveSyncStatusChanged;
        }
    }

    public override void OnUnload()
    {
        // The charge is looked up again here, so only the charge current at unload time is
        // unsubscribed.
        StarSystem.Charge currentCharge = SYSALIN.Game.Scenarios.GameSessionSectorManager.Instance.CurrentSector.StarSystem.CurrentCrisis.CurrentCharge;
        if (currentCharge != null)
            currentCharge.OnSyncStatusChanged -= OnVoidDriveSyncStatusChanged;
    }

    public void OnVoidDriveSyncStatusChanged(VoidDriveModule driveModule, ActivationSyncState syncState)
    {
        if (syncState == ActivationSyncState.Synced)
        {
            AddProgress(1);
        }
    }
}
