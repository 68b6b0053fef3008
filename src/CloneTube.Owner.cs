using System;

public partial class CloneTube
{
    /// <summary>
    /// UserId of the player whose clone tube this is; null while it has no owner.
    /// </summary>
    [NonSerialized]
    public string OwnerPlayerID;

    /// <summary>
    /// Raised when the owner has respawned in this tube.
    /// </summary>
    public event Action<CloneTube> OnOwnerPlayerRespawned;

    /// <summary>
    /// The owner respawns in this tube: runs the tube's local-player-spawned actions and raises
    /// <see cref="OnOwnerPlayerRespawned"/>; the owner is the local player (its respawn ability
    /// targets only its own tube), so the local respawn goes out on the message hub too.
    /// </summary>
    public void OwnerPlayerRespawned()
    {
        onLocalPlayerSpawned?.Invoke();
        OnOwnerPlayerRespawned?.Invoke(this);
        SYSALIN.MessageHub.GlobalInstance.Publish(SYSALIN.Network.NetworkEvents.LocalRespawnCharacterEvent);
    }
}
