using Gameplay.SpacePlatforms;
using UnityEngine;

/// <summary>
/// Lookups and velocity helpers used by the grappling hook.
/// </summary>
public static class GrapplingExtensions
{
    /// <summary>The moving space platform the transform sits on (in its parents), or null.</summary>
    public static MovingSpacePlatform GetMovingSpacePlatform(this Transform transform)
    {
        return transform == null ? null : transform.GetComponentInParent<MovingSpacePlatform>();
    }

    public static void SetVelocity(this Rigidbody rigidbody, Vector3 velocity)
    {
        if (!rigidbody.isKinematic)
        {
            rigidbody.velocity = velocity;
        }
    }

    /// <summary>The velocity after one fixed step: gravity is added when the body uses it.</summary>
    public static Vector3 CalculateVelocity(this Rigidbody rigidbody, Vector3 velocity)
    {
        return rigidbody.useGravity && !rigidbody.isKinematic ? velocity + Physics.gravity * Time.fixedDeltaTime : velocity;
    }

    public static bool IsGravityEnabled(this Rigidbody rigidbody)
    {
        return rigidbody != null && rigidbody.useGravity;
    }

    public static void DisableGravity(this Rigidbody rigidbody)
    {
        rigidbody.useGravity = false;
    }

    public static void EnableGravity(this Rigidbody rigidbody)
    {
        rigidbody.useGravity = true;
    }

    /// <summary>Adds a force given in world axes (already turned from the camera's local axes).</summary>
    public static void AddLocalForce3D(this Rigidbody rigidbody, Vector3 force, ForceMode mode)
    {
        rigidbody.AddForce(force, mode);
    }

    /// <summary>
    /// Plays a footstep of <paramref name="player"/> (its foot effects at its feet) when
    /// <paramref name="intensity"/> is above zero; <paramref name="character"/> is the character
    /// that caused it.
    /// </summary>
    public static void ForceFootstep(this GameObject character, GameObject player, float intensity)
    {
        if (player == null || intensity <= 0f)
        {
            return;
        }
        Opsive.UltimateCharacterController.Character.CharacterFootEffects footEffects = player.GetComponentInChildren<Opsive.UltimateCharacterController.Character.CharacterFootEffects>();
        if (footEffects != null)
        {
            footEffects.FootStep(player.transform, false);
        }
    }

    /// <summary>Throws the message as an error.</summary>
    public static void ThrowError(this string message)
    {
        throw new System.InvalidOperationException(message);
    }
}

/// <summary>
/// Severity of a console log line.
/// </summary>
public enum CGLogLevel
{
    Info,
    Warning,
    Error
}

/// <summary>
/// Writes strings to the console at a level.
/// </summary>
public static class ConsoleLogExtensions
{
    public static void LogToConsole(this string message, CGLogLevel level = CGLogLevel.Info)
    {
        switch (level)
        {
            case CGLogLevel.Error:
                Debug.LogError(message);
                break;
            case CGLogLevel.Warning:
                Debug.LogWarning(message);
                break;
            default:
                Debug.Log(message);
                break;
        }
    }
}
