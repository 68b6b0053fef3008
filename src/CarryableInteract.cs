using System;
using Opsive.UltimateCharacterController.Character.Abilities;
using SYSALIN.Game.Player;
using UnityEngine;

/// <summary>
/// The character's ability to throw what it carries: a throw ejects the carried object along the
/// given rotation and tells the listeners how hard it was thrown.
/// </summary>
public class CarryableInteract : Ability
{
    /// <summary>
    /// How fast a carried character turns to its carrier's up while there is no ground under it
    /// (a lerp factor per update).
    /// </summary>
    [SerializeField] public float ZeroGroungRotationSpeed = 0.1f;

    /// <summary>
    /// Told the force of each throw.
    /// </summary>
    public event Action<float> OnObjectThrownAttack;

    /// <summary>
    /// What the character carries now; null while it carries nothing.
    /// </summary>
    public SYSALIN.Objects.CarryableObject Carrying
    {
        get
        {
            var player = m_GameObject != null ? m_GameObject.GetComponent<Player>() : null;
            return player != null && player.Carrier != null ? player.Carrier.Payload : null;
        }
    }

    /// <summary>
    /// Makes the carrier throw what it carries at once, with the force along the rotation's
    /// forward.
    /// </summary>
    public void ForceThrowCarrier(float force, Quaternion rotation)
    {
        var player = m_GameObject != null ? m_GameObject.GetComponent<Player>() : null;
        if (player != null)
        {
            player.TryEjectCarryable(rotation * Vector3.forward * force);
        }
        OnObjectThrownAttack?.Invoke(force);
    }
}
