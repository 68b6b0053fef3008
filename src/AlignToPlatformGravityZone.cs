using FMODUnity;

using Opsive.Shared.Utility;
using Opsive.UltimateCharacterController.Character.Abilities;

using UnityEngine;

/// <summary>
///     A custom ability derived from AlignToGravityZone that adjusts a character's orientation based on specific gravity zones.
/// </summary>
public partial class AlignToPlatformGravityZone : AlignToGravityZone
{
    // Stores a reference to the character's custom locomotion script
    public CustomCharacterLocomotion customLocomotion; 
    // Stores a referencce to the character's atmospheric data tracker
    public CharacterAtmosphericDataTracker atmosphericData;

    /// <summary>
    ///     Initialization that retrieves custom locomotion.
    /// </summary>
    /// <param name="gameObject">The character's parent game object</param>
    public override void Initialize(GameObject gameObject)
    {
        base.Initialize(gameObject);

        // Assigned after base initialization. Every rotation path below dereferences it.
        customLocomotion = GetComponent<CustomCharacterLocomotion>();
    }

    /// <summary>
    ///     Resets the zones on the character's atmospheric data tracker.
    /// </summary>
    public void ResetZones()
    {
        atmosphericData.Zones.Clear();
    }

    /// <summary>
    ///     Updates the character's rotation based on the active gravity zones.
    /// </summary>
    public override void UpdateRotation() 
    {
        // With no zones, or while carried, the character eases toward the opposite of the active
        // gravity direction instead of blending zones. A carried character uses the carrier's
        // zero-ground rotation speed as the lerp factor.
        if (atmosphericData.Zones.Count <= 0 || customLocomotion.Player.CarrierPlayer)
        {
            customLocomotion.RotationNormal = Vector3.Lerp(customLocomotion.RotationNormal, customLocomotion.ActiveGravityDirection * -1, 
                 customLocomotion.Player.CarrierPlayer ? customLocomotion.Player.CarrierPlayer.CarryableInteract.ZeroGroungRotationSpeed : customLocomotion.transRotationRate);

            // Rotate only when the movement type allows it, no override excludes it, and the
            // normal moved by at least 0.001 squared. This avoids reapplying tiny rotations every
            // frame.
            if ((m_MovementTypeMonitor == null || m_MovementTypeMonitor.Active) &&
                !ExcludeRotationOverrides() &&
                Vector3.SqrMagnitude(customLocomotion.RotationNormal - customLocomotion.rotationNormalPrev) >= 0.001f)
            {
                RotateToNormal(customLocomotion.RotationNormal);
            }

            return;
        }

        // Two sums are built here. transFull holds unit weighted directions and sets the rotation
        // frame; sumRot holds the blended up normals.
        Vector3 transFull = Vector3.zero;
        Vector3 sumRot = Vector3.zero;
        for (int i = 0; i < atmosphericData.Zones.Count; i++)
        {
            var zone = atmosphericData.Zones[i].GetRotationNormal;
            // The zone normal is taken relative to last frame's frame normal, so this frame's
            // result depends on the previous one.
            var rotZone = (zone.Item2 - transrRotationNormalClone).normalized;

            // When a zone's third value is above 0.1, its normal is used directly. Otherwise the
            // relative direction is used.
            sumRot += zone.Item3 > 0.1f ? zone.Item2 :rotZone;

            var transWeight = rotZone.normalized * zone.Item1;

            // Each zone adds a unit vector, so a zone's weight can flip the direction but not
            // change the magnitude. Zones therefore count equally toward the sum.
            transFull += transWeight.normalized;
        }
        rotISum = transFull.normalized;
        customLocomotion.sumeOfAllRots = sumRot.normalized;

        // Only the direction of this vector is used below. The 9.8 and weight scale can only flip
        // it, and a zero weight sum yields a zero vector.
        var weightIn = rotISum * atmosphericData.WeightSum * 9.8f;

        // Two-stage smoothing: the clone follows the sum at the full rate, and the normal follows
        // the clone at one fifth of that rate.
        sumeOfAllRotsClone = Vector3.Lerp(sumeOfAllRotsClone, sumRot, customLocomotion.transRotationRate);

        customLocomotion.RotationNormal = Vector3.Lerp(customLocomotion.RotationNormal, sumeOfAllRotsClone,
            customLocomotion.transRotationRate / 5);

        // Stored for the next frame's relative normals and shared globally so that RotateToNormal
        // uses the same frame.
        transrRotationNormalClone = weightIn.normalized;
        customLocomotion.transrRotationNormalCloneGlobal = transrRotationNormalClone;

        if ((m_MovementTypeMonitor == null || m_MovementTypeMonitor.Active) &&
            !ExcludeRotationOverrides() &&
            Vector3.SqrMagnitude(customLocomotion.RotationNormal - customLocomotion.rotationNormalPrev) >= 0.001f)
        {
            RotateToNormal(customLocomotion.RotationNormal);
        }
    }

    /// <summary>
    ///     Rotates the character to align with a target normal.
    /// </summary>
    /// <param name="targetNormal">The desired orientation normal to which the character should align.</param>
    public void RotateToNormal(Vector3 targetNormal) 
    {
        // Tilt the character toward the target up, then slerp part of the way at the rotation
        // rate.
        var rotation = Quaternion.FromToRotation(m_Transform.up, targetNormal) * m_Transform.rotation;
        rotation = Quaternion.Slerp(m_Transform.rotation, rotation, customLocomotion.transRotationRate);
        // Keep only yaw within the gravity frame. Pitch and roll relative to that frame are
        // discarded before converting back.
        rotation = MathUtility.InverseTransformQuaternion(rotation, customLocomotion.transrRotationNormalCloneGlobal);
        rotation.eulerAngles = new Vector3(0, rotation.eulerAngles.y, 0);
        rotation = MathUtility.TransformQuaternion(rotation, customLocomotion.transrRotationNormalCloneGlobal);
        // Differences of 0.0005 degrees or less are ignored, so the transform is not rewritten for
        // negligible changes.
        if (Quaternion.Angle(m_Transform.rotation, rotation) <= 0.0005f) {
            return;
        }
        m_Transform.rotation = rotation;
    }

    /// <summary>
    ///     Ends the ability's operation and resets the gravity direction.
    /// </summary>
    /// <param name="force">Indicates whether to stop forcefully</param>
    public override void AbilityStopped(bool force)
    {
        base.AbilityStopped(force);

        // Hands the final gravity direction to the tracker so it persists after the ability stops.
        atmosphericData.ActiveGravityDirection = customLocomotion.ActiveGravityDirection;
    }
}
