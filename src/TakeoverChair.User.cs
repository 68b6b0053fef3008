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
    /// Takes the character (and its item user) off the chair; the chair is then free.
    /// </summary>
    public void UnsetUser(ItemUser user, GameObject character)
    {
        if (assignedCharacter != null && assignedCharacter != character && (user == null || assignedCharacter != user.gameObject))
        {
            return;
        }
        assignedCharacter = null;
        OnChairFreedEvent.Publish(this);
    }
}
