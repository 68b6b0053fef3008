using System;
using System.Collections.Generic;
using Gameplay.SpacePlatforms;
using Opsive.UltimateCharacterController.Character;
using Opsive.UltimateCharacterController.Character.Abilities;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// The local player's locomotion on the client: it can be told to stop moving, reports its
/// collisions and grounding, and knows the moving platform it stands on.
/// </summary>
public class ClientUltimateCharacterLocomotion : UltimateCharacterLocomotion
{
    /// <summary>Movement is about to be disabled (input is held back until it is).</summary>
    [NonSerialized] public bool PreMovementDisabled;

    /// <summary>The character does not move by its input while true.</summary>
    [NonSerialized] public bool MovementDisabled;

    /// <summary>The mean of the largest impulses the character has taken (used to size pulls).</summary>
    public float AverageMaxImpulse = 1f;

    /// <summary>Raised with the hit each time the character collides.</summary>
    public UnityEvent<RaycastHit> OnCharacterCollision = new UnityEvent<RaycastHit>();

    /// <summary>Called with the new value each time the character's grounded state changes.</summary>
    public readonly List<Action<bool>> OnGroundedChangeListeners = new List<Action<bool>>();

    private bool lastGrounded;

    /// <summary>The camera's transform.</summary>
    public Transform MainCameraTransform => UltimateCharacterController.MainCameraTransform;

    /// <summary>The moving space platform the character stands on, or null.</summary>
    public MovingSpacePlatform GetAttachedMovingPlatform()
    {
        return transform.GetMovingSpacePlatform();
    }

    /// <summary>The character's ability of type T, or null.</summary>
    public T Ability<T>() where T : Opsive.UltimateCharacterController.Character.Abilities.Ability
    {
        return GetAbility<T>();
    }

    /// <summary>Raises OnCharacterCollision with the hit.</summary>
    public void ReportCollision(RaycastHit hit)
    {
        OnCharacterCollision.Invoke(hit);
    }

    /// <summary>Tells the grounded listeners when the grounded state changes.</summary>
    public void ReportGrounded(bool grounded)
    {
        if (grounded == lastGrounded)
        {
            return;
        }
        lastGrounded = grounded;
        foreach (Action<bool> listener in OnGroundedChangeListeners.ToArray())
        {
            listener(grounded);
        }
    }
}
