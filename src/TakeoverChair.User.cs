using SYSALIN.Network;
using UnityEngine;

public partial class TakeoverChair
{
    /// <summary>
    /// The character seated in the chair, if any.
    /// </summary>
    [System.NonSerialized] public GameObject assignedCharacter;

    /// <summary>
    /// Published with the chair when its user is unset.
    /// </summary>
    public readonly Channel<ChairBase> OnChairFreedEvent = new Channel<ChairBase>();

    /// <summary>
    /// Takes the character (and its item user) off the chair; the chair is then free: its local
    /// owner gives the view back, which runs OnOwnerChange's freed path on every client.
    /// </summary>
    public void UnsetUser(ItemUser user, GameObject character)
    {
        if (assignedCharacter != null && assignedCharacter != character && (user == null || assignedCharacter != user.gameObject))
        {
            return;
        }
        assignedCharacter = null;
        OnChairFreedEvent.Publish(this);
        if (photonView.Owner is { IsLocal: true })
        {
            photonView.TransferOwnership(0);
        }
    }

    /// <summary>
    /// Starts (or stops) the chair's abilities and states on the local player's character, which
    /// becomes the chair's assigned character.
    /// </summary>
    public void ActivateSeatAbilities(bool activate)
    {
        var player = SYSALIN.Game.Player.LocalPlayer.Instance;
        if (player == null || player.Locomotion == null)
        {
            return;
        }
        if (activate)
        {
            assignedCharacter = player.Locomotion.gameObject;
        }
        player.Locomotion.ActivateAbilities(this, activate);
    }
}
