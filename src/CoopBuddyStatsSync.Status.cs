/// <summary>
/// CoopBuddyStatsSync's summary of the flags: the one status team mates see.
/// </summary>
public partial class CoopBuddyStatsSync
{
    /// <summary>
    /// Sets the status from the flags: dead first, then the clone tube, the helm, a turret, any
    /// other chair, on the ship, out with a jetpack, and last out without one.
    /// </summary>
    public void UpdateStatus()
    {
        if (status == null)
            status = new EventVariable<CoopBuddyData.EPlayerStatus>();

        CoopBuddyData.EPlayerStatus newStatus;
        if (IsDead != null && IsDead.Value)
            newStatus = CoopBuddyData.EPlayerStatus.dead;
        else if (InCloneTube != null && InCloneTube.Value)
            newStatus = CoopBuddyData.EPlayerStatus.inCloneTube;
        else if (InHelm != null && InHelm.Value)
            newStatus = CoopBuddyData.EPlayerStatus.inHelm;
        else if (InTurret != null && InTurret.Value)
            newStatus = CoopBuddyData.EPlayerStatus.inTurret;
        else if (InOtherChair != null && InOtherChair.Value)
            newStatus = CoopBuddyData.EPlayerStatus.seated;
        else if (IsOnShip == null || IsOnShip.Value)
            newStatus = CoopBuddyData.EPlayerStatus.onShip;
        else if (HasJetpack != null && HasJetpack.Value)
            newStatus = CoopBuddyData.EPlayerStatus.EVA;
        else
            newStatus = CoopBuddyData.EPlayerStatus.outsideNoJetpack;

        status.Value = newStatus;
    }
}
