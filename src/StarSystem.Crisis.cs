using System;
using SYSALIN.Ship.Modules;

/// <summary>
/// StarSystem's crisis: the charge of the void drive that the crew is running now, and the sync
/// states reported while it runs.
/// </summary>
public partial class StarSystem
{
    public readonly Crisis CurrentCrisis = new Crisis();

    /// <summary>
    /// The star system's crisis, holding the charge the crew is running; none between charges.
    /// </summary>
    public class Crisis
    {
        public Charge CurrentCharge { get; private set; }

        public event Action<Charge> OnChargeStarted;

        public event Action<Charge> OnChargeEnded;

        /// <summary>
        /// Starts a charge of the drive, ending the one running before.
        /// </summary>
        public Charge BeginCharge(VoidDriveModule driveModule)
        {
            EndCharge();
            CurrentCharge = new Charge(driveModule);
            OnChargeStarted?.Invoke(CurrentCharge);
            return CurrentCharge;
        }

        public void EndCharge()
        {
            var charge = CurrentCharge;
            if (charge == null)
                return;

            CurrentCharge = null;
            charge.Release();
            OnChargeEnded?.Invoke(charge);
        }
    }

    /// <summary>
    /// One charge of a void drive: it passes on every sync state the drive reports while it runs.
    /// </summary>
    public class Charge
    {
        public VoidDriveModule DriveModule { get; }

        public ActivationSyncState SyncState { get; private set; }

        public event Action<VoidDriveModule, ActivationSyncState> OnSyncStatusChanged;

        public Charge(VoidDriveModule driveModule)
        {
            DriveModule = driveModule;
            if (DriveModule != null && DriveModule.onSyncStateChanged != null)
                DriveModule.onSyncStateChanged.AddListener(ReportSyncStatus);
        }

        public void ReportSyncStatus(ActivationSyncState syncState)
        {
            SyncState = syncState;
            OnSyncStatusChanged?.Invoke(DriveModule, syncState);
        }

        /// <summary>
        /// Stops listening to the drive.
        /// </summary>
        public void Release()
        {
            if (DriveModule != null && DriveModule.onSyncStateChanged != null)
                DriveModule.onSyncStateChanged.RemoveListener(ReportSyncStatus);
        }
    }
}
