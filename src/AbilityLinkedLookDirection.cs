using Opsive.UltimateCharacterController.Character.Abilities;
using UnityEngine;

/// <summary>
/// An ability that keeps the character looking along the camera: it gives the direction from a
/// hand (or other point) to where the camera looks.
/// </summary>
public class AbilityLinkedLookDirection : Ability
{
    /// <summary>How far ahead of the camera the look target sits.</summary>
    public float lookDistance = 100f;

    /// <summary>
    /// The direction from <paramref name="fromPosition"/> to the point the camera at
    /// <paramref name="cameraPosition"/> looks at; normalised when asked.
    /// </summary>
    public Vector3 GetLookDirection(Vector3 cameraPosition, bool normalize, Vector3 fromPosition, bool useFromPosition)
    {
        Transform cameraTransform = UltimateCharacterController.MainCameraTransform;
        Vector3 forward = cameraTransform != null ? cameraTransform.forward : (transform != null ? transform.forward : Vector3.forward);
        Vector3 target = cameraPosition + forward * lookDistance;
        Vector3 direction = target - (useFromPosition ? fromPosition : cameraPosition);
        return normalize ? direction.normalized : direction;
    }

    /// <summary>Stops the ability.</summary>
    public void Stop()
    {
        StopAbility();
    }
}
