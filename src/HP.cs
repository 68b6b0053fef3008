using Gameplay.Damage;
using Photon.Pun;
using SYSALIN.Space;
using UnityEngine;

/// <summary>
/// Hit points of the room's characters: damage goes to the character object that the causing
/// player's TagObject holds.
/// </summary>
public static class HP
{
    /// <summary>
    /// Deals the damage to the character held in the TagObject of the cause's player; nothing
    /// when that player or character is not there. With a no-self damage type the character of the
    /// cause's own source is spared.
    /// </summary>
    public static void Damage(DamageType damageType, float amount, DamageCause cause)
    {
        if (cause == null || PhotonNetwork.CurrentRoom == null)
            return;
        var player = PhotonNetwork.CurrentRoom.GetPlayer(cause.SourceActorId);
        if (player == null || !(player.TagObject is Component character) || character == null)
            return;
        var damageable = character.GetComponentInParent<IDamageable>();
        if (damageable == null)
            return;
        if (damageType == DamageType.DefaultNoSelf && cause.Source != null && ReferenceEquals(damageable, cause.Source))
            return;
        damageable.ApplyHitDamage(amount, cause.Source, damageType, character.transform.position, character.transform.rotation);
    }
}
