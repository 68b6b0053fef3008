using System.Collections.Generic;
using Photon.Pun;

/// <summary>
/// The monitor's fired-trigger state: the owner sets whether its turret fires; each change is kept
/// as a snapshot at the network time, which other copies read back by time.
/// </summary>
public partial class CustomPunCharacterTransformMonitor
{
    /// <summary>
    /// How many snapshots are kept.
    /// </summary>
    public const int FiredTriggerSnapshotCount = 64;

    private readonly List<FiredTriggerSnapshot> firedTriggerSnapshots = new List<FiredTriggerSnapshot>();
    private bool firedTrigger;

    /// <summary>
    /// Whether this copy reads the fired trigger from the snapshots (a remote copy) rather than
    /// writing it (the owner).
    /// </summary>
    public bool ContinueReadFiredTrigger { get; set; }

    /// <summary>
    /// Whether the trigger is held; a change keeps a snapshot at the current network time in
    /// milliseconds.
    /// </summary>
    public bool FiredTrigger
    {
        get => firedTrigger;
        set
        {
            if (firedTrigger == value && firedTriggerSnapshots.Count > 0)
            {
                return;
            }
            firedTrigger = value;
            AddFiredTriggerSnapshot(new FiredTriggerSnapshot((int)(PhotonNetwork.Time * 1000), value));
        }
    }

    /// <summary>
    /// Keeps a snapshot, in time order; the oldest go beyond FiredTriggerSnapshotCount.
    /// </summary>
    public void AddFiredTriggerSnapshot(FiredTriggerSnapshot snapshot)
    {
        int index = firedTriggerSnapshots.Count;
        while (index > 0 && firedTriggerSnapshots[index - 1].Time > snapshot.Time)
        {
            index--;
        }
        firedTriggerSnapshots.Insert(index, snapshot);
        if (firedTriggerSnapshots.Count > FiredTriggerSnapshotCount)
        {
            firedTriggerSnapshots.RemoveAt(0);
        }
    }

    /// <summary>
    /// The last snapshot at or before the time (milliseconds) and the first one after it; a
    /// default snapshot where there is none.
    /// </summary>
    public (FiredTriggerSnapshot, FiredTriggerSnapshot) GetSnapshotAt(int time)
    {
        FiredTriggerSnapshot before = default;
        FiredTriggerSnapshot after = default;
        for (int i = 0; i < firedTriggerSnapshots.Count; i++)
        {
            if (firedTriggerSnapshots[i].Time <= time)
            {
                before = firedTriggerSnapshots[i];
            }
            else
            {
                after = firedTriggerSnapshots[i];
                break;
            }
        }
        return (before, after);
    }

    /// <summary>
    /// Whether the trigger was held, from the given network time in milliseconds.
    /// </summary>
    public readonly struct FiredTriggerSnapshot
    {
        public FiredTriggerSnapshot(int time, bool firedTrigger)
        {
            Time = time;
            FiredTrigger = firedTrigger;
        }

        public int Time { get; }

        public bool FiredTrigger { get; }
    }
}
