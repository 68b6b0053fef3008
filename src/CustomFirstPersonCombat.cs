using Gameplay.SpacePlatforms;
using Opsive.Shared.Game;
using Opsive.Shared.StateSystem;
using Opsive.Shared.Utility;
using Opsive.UltimateCharacterController.Camera.Controllers;
using Opsive.UltimateCharacterController.FirstPersonController.Character.Abilities;
using Opsive.UltimateCharacterController.FirstPersonController.Character.MovementTypes;
using Opsive.UltimateCharacterController.FirstPersonController.Camera;
using Opsive.UltimateCharacterController.FirstPersonController.Camera.ViewTypes;
using Opsive.UltimateCharacterController.Objects.ItemAbilities;
using UnityEngine;

/// <summary>
/// Camera view type for the first-person combat camera that can follow a separate simulated
/// character instead of the attached character object.
/// </summary>
[Opsive.UltimateCharacterController.Camera.ViewTypes.RecommendedMovementType(typeof(Opsive.UltimateCharacterController.FirstPersonController.Character.MovementTypes.Combat))]
public class CustomFirstPersonCombat : Opsive.UltimateCharacterController.FirstPersonController.Camera.ViewTypes.Combat
{
    /// <summary>
    /// When set, the transform, object and rigidbody properties below resolve to this simulation;
    /// when null they fall back to the base character.
    /// </summary>
    public ISimulatedCharacter simulatedCharacter;

    /// <summary>
    /// Free-look will not modify the character if enabled.
    /// </summary>
    [SerializeField]
    public bool lockedRelativeLocalRotation;
    /// <summary>
    /// Rotation of the camera relative to the character's transform, recomputed each Move while
    /// useLockedRelativeRotation is set.
    /// </summary>
    public Quaternion lockedRelativePlatformRotation;
    public bool useLockedRelativeRotation = false;
    [SerializeField] public bool m_UseLocalRotation = false;
    /// <summary>
    /// Constrains the rotation between the character and camera.
    /// </summary>
    [SerializeField]
    public bool m_LockRotation;
    [SerializeField]
    public float m_YawLimit = 360;
    /// <summary>
    /// Holds the current character-local yaw.
    /// </summary>
    public float m_CurrentLocalYaw;
    public Vector3 BobbingCameraAnchorOffset;
    public bool headBobbingActive;

    public override Transform Transform
    {
        get
        {
            // Every character-facing property checks simulatedCharacter first, so clearing it
            // through ResetCameraView returns the camera to the base character.
            return this.simulatedCharacter != null ? this.simulatedCharacter.PhysicsTransform : base.Transform;
        }
    }

    public override GameObject GameObject
    {
        get
        {
            return this.simulatedCharacter != null ? this.simulatedCharacter.PhysicsTransform.gameObject : base.GameObject;
        }
    }

    public override Rigidbody CharacterRigidbody
    {
        get
        {
            return this.simulatedCharacter != null ? this.simulatedCharacter.CharacterSimulationRigidbody : base.CharacterRigidbody;
        }
    }

    public override Transform FirstPersonCameraTransform
    {
        get
        {
            return base.FirstPersonCameraTransform;
        }
    }

    public override Transform CharacterTransform
    {
        get
        {
            // Falls back to base.Transform rather than base.CharacterTransform, so without a
            // simulation this returns the same transform as Transform.
            return this.simulatedCharacter != null ? this.simulatedCharacter.PhysicsTransform : base.Transform;
        }
    }

    public bool UseLocalRotation
    {
        get
        {
            return m_UseLocalRotation;
        }
        set
        {
            m_UseLocalRotation = value;
        }
    }
    public bool LockRotation
    {
        get
        {
            return m_LockRotation;
        }
        set
        {
            m_LockRotation = value;
        }
    }
    public float YawLimit
    {
        get
        {
            return m_YawLimit;
        }
        set
        {
            m_YawLimit = value;
        }
    }

    public float CurrentPitch
    {
        get
        {
            return m_Pitch;
        }
        set
        {
            m_Pitch = value;
        }
    }
    
    /// <summary>
    /// The motor pivot offset is applied in the simulation's local space, so the anchor follows the
    /// simulation's rotation as well as its position.
    /// </summary>
    public override Vector3 CharacterAnchorPosition { get { return this.simulatedCharacter != null ? this.simulatedCharacter.PhysicsTransform.TransformPoint(m_CharacterLocomotion.MotorPivotOffset) : base.CharacterAnchorPosition; } }

    public override Quaternion CharacterAnchorRotation
    {
        get
        {
            return this.simulatedCharacter != null ? this.simulatedCharacter.PhysicsTransform.rotation : base.CharacterAnchorRotation;
        }
    }

    public override Quaternion CharacterRotation
    {
        get
        {
            
            return this.simulatedCharacter != null ? this.simulatedCharacter.PhysicsTransform.rotation : base.CharacterRotation;
        }
    }

    public override Vector3 CharacterPosition { get { 
            
            return this.simulatedCharacter != null ? this.simulatedCharacter.PhysicsTransform.TransformPoint(m_CharacterLocomotion.MotorPivotOffset) : base.CharacterPosition; } }

    public bool LockedRelativeLocalRotation { get => lockedRelativeLocalRotation; set => lockedRelativeLocalRotation = value; }

    /// <summary>
    /// Initializes the camera to the specified character.
    /// </summary>
    /// <param name="character">The first person controlled character.</param>
    public override void AttachCharacter(GameObject character)
    {
        base.AttachCharacter(character);
        // A character that has no simulation component gets a standalone "Simulated Character"
        // object, and the locomotion is pointed at it so camera and movement share the same
        // simulation.
        var sSimulatedCharacter = character.GetComponent<ISimulatedCharacter>();
        if(sSimulatedCharacter == null)
        {
            GameObject rootMotionObject = new GameObject("Simulated Character");
            rootMotionObject.AddComponent(typeof(SimulatedCharacter));
            simulatedCharacter = rootMotionObject.GetComponent<ISimulatedCharacter>();
            // A plain locomotion is not told about the new simulation, so only the camera follows
            // it.
            if (this.m_CharacterLocomotion is CustomCharacterLocomotion customLocomotion)
            {
                customLocomotion.SimulatedCharacter = simulatedCharacter;
            }
        }
        else
        {
            simulatedCharacter = sSimulatedCharacter;

        }
    }

    /// <summary>
    /// Unlocks the relation rotation between the simulation and the character if it is locked.
    /// </summary>
    public void UnlockRelativeRotation()
    {
        if (lockedRelativeLocalRotation)
        {
            lockedRelativeLocalRotation = false;
            lockedRelativePlatformRotation = Quaternion.identity;
            // Resyncs the stored character rotation with the live transform, so the camera does
            // not jump back to a rotation taken while the lock was active.
            m_CharacterRotation = CharacterTransform.rotation;
        }
    }

    /// <summary>
    /// Sets the adjusted rotation between the character and camera.
    /// </summary>
    public void SetLockedRelativeRotation(Quaternion rotation)
    {
        lockedRelativePlatformRotation = rotation;
        lockedRelativeLocalRotation = true;

        // The offset is folded into the stored character rotation only while m_LockRotation is
        // set; otherwise only the relative rotation is recorded.
        if(m_LockRotation)
        {
            m_CharacterRotation *= rotation;
        }
    }

    public override void OnDestroy()
    {
        base.OnDestroy();
    }

    /// <summary>
    /// Clears the simulated character and the camera offsets.
    /// </summary>
    public void ResetCameraView()
    {
        simulatedCharacter = null;
        m_HorizontalCameraOffset = 0;
        m_VerticalCameraOffset = 0;
    }

    /// <summary>
    /// Reattaches the camera if the attached state should be kept.
    /// </summary>
    public void OnCameraSetUp()
    {
        // Clearing m_IsAttached first makes Attach run as a fresh attach rather than seeing the
        // camera as already attached.
        if (m_KeepAttachedState && m_IsAttached)
        {
            m_IsAttached = false;
            Attach();
        }
    }

    /// <summary>
    /// Stores the character rotation for the detached camera.
    /// </summary>
    public void OnCameraClear()
    {
        // Rotate consumes this once as the detached rotation and then resets it to identity.
        detachedCameraRotation = CharacterLocomotion.Rigidbody.rotation;
    }

    /// <summary>
    /// A new Item Set has been equipped to the character.
    /// </summary>
    public void OnSettingsChanged()
    {
        if (FirstPersonObjects == null) { return; }

        SetPitchLimit(m_FirstPersonObjects.PitchBounds);

        // The vertical camera offset should match the first person view object.
        if (m_Shake != null)
        {
            // Points the shake's base rotation from the camera toward the first-person objects, so
            // shakes start from the current view.
            m_Shake.OriginalRotation = Quaternion.LookRotation(m_FirstPersonObjects.transform.position - CameraController.transform.position, Vector3.up).eulerAngles;
        }
    }

    /// <summary>
    /// Trigger the head bobbing effect.
    /// </summary>
    /// <param name="active">Is the head bobbing active?</param>
    public void ApplyHeadBobbing(bool active)
    {
        headBobbingActive = true;

        if(active)
        {
            FirstPersonObjects.ApplyHeadBobbing(BobbingCameraAnchorOffset, !headBobbingActive);
        }
    }

    /// <summary>
    /// Ensures the 3rd person animator is synchronized with the first person camera.
    /// </summary>
    /// <param name="animator">The animator to update.</param>
    public override void TriggerUpdateAnchor(Animator animator)
    {
        if (!ShouldUpdateAnchor()) { return; }

        // The pitch is treated as platform-relative either when the character is parented to its
        // moving platform or when the relative rotation is locked.
        if ((m_CharacterLocomotion.Platform != null && FirstPersonObjects.Character.transform.parent == m_CharacterLocomotion.Platform) || this.lockedRelativeLocalRotation)
        {
            RotatedPitchOnPlatform = true;
        }
        else
        {
            RotatedPitchOnPlatform = false;
        }
        
        // Ensure the first person anchor is up to date in the event any of the 1st person objects were changed.
        animator.transform.localPosition = -FirstPersonObjects.AnchorOffset;
        // The anchor offset is removed before the internal update and added back after, so the
        // update works on the unoffset anchor and the visible position is unchanged.
        TriggerUpdateAnchorInternal(animator);
        animator.transform.localPosition += FirstPersonObjects.AnchorOffset;
    }

    /// <summary>
    /// Moves the player towards the specified direction.
    /// </summary>
    /// <param name="immediateUpdate">Should the character be immediately updated?</param>
    /// <returns>The vector that the character should move in.</returns>
    public override Vector3 Move(bool immediateUpdate)
    {
        if (this.useLockedRelativeRotation)
        {
            // Combines the character rotation with the accumulated local yaw, then expresses it
            // relative to the locomotion transform before the base movement runs.
            var rotationOffset = this.CharacterRotation * Quaternion.Euler(0f, this.m_CurrentLocalYaw, 0f);
            this.lockedRelativePlatformRotation = Quaternion.Inverse(this.m_CharacterLocomotion.Transform.rotation) * rotationOffset;
        }
        return base.Move(immediateUpdate);
    }

    /// <summary>
    /// Rotates the camera within a certain range.
    /// </summary>
    /// <param name="horizontalMovement">The amount to rotate the camera horizontally.</param>
    /// <param name="verticalMovement">The amount to rotate the camera vertically.</param>
    /// <param name="immediatePosition">Should the position of the camera be updated immediately to match the character's position?</param>
    /// <returns>The direction that the character should move in based on the new input and character's rotation.</returns>
    public override Quaternion Rotate(float horizontalMovement, float verticalMovement, bool immediatePosition)
    {
        // Detaches only when the camera is not controlling, keeps an attached state, and attached
        // more than one frame ago. For example, attached at frame 100, the earliest detach is at
        // frame 102.
        if (!m_ControllingCamera && m_KeepAttachedState && m_IsAttached && UnityEngine.Time.frameCount - m_IsAttachedFrame > 1 &&
            (!m_TriggerOnTopDownReslease || Mathf.Abs(horizontalMovement) > 0.001f || Mathf.Abs(verticalMovement) > 0.001f))
        {
            Detach();
            // The camera pose is captured right after detaching, so the next branch can return it
            // once.
            detachedCameraRotation = CameraController.transform.rotation;
            detachedCameraPosition = CameraController.transform.position;
        }

        if (!m_ControllingCamera)
        {
            var detachedRotation = CameraController.transform.rotation;
            // Identity means no stored rotation is waiting, so the live camera rotation is used
            // instead.
            if (detachedCameraRotation != Quaternion.identity)
            {
                detachedRotation = detachedCameraRotation;
                detachedCameraRotation = Quaternion.identity;
            }

            var direction = m_CharacterLocomotion.WorldSpaceMoveDirection;
            // A threshold of 0.01 on the squared magnitude means any move direction longer than
            // 0.1 units turns the camera to face the movement.
            if (direction.sqrMagnitude > 0.01f)
            {
                // Look towards the direction the character is moving. Use TransformDirection because the direction should always be relative to the forward direction.
                m_Pitch = 0;
                m_Yaw = 0;
                m_HorizontalCameraOffset = 0;
                m_VerticalCameraOffset = 0;
                // Sloped-ground alignment is off while moving detached and back on when standing
                // still.
                m_CharacterLocomotion.SlopedGroundAlignment = false;
                base.Rotate(direction.x, direction.z, immediatePosition);
                return Quaternion.identity;
            }
            else
            {
                m_CharacterLocomotion.SlopedGroundAlignment = true;
                return detachedRotation;
            }
        }

        // Keeps the local yaw within plus or minus 360 by moving whole turns into m_Yaw. For
        // example, 370 becomes 10 local yaw and adds 360 to m_Yaw.
        if(m_LockRotation)
        {
            m_CurrentLocalYaw += horizontalMovement;
            if(m_CurrentLocalYaw > 360f)
            {
                m_Yaw += 360f;
                m_CurrentLocalYaw -= 360f;
            }

            if(m_CurrentLocalYaw < -360f)
            {
                m_Yaw -= 360f;
                m_CurrentLocalYaw += 360f;
            }
            // Return the direction that the character should move in based on the relative rotation.
            return base.Rotate(horizontalMovement, verticalMovement, immediatePosition);
        }

        // Return the direction that the character should move in based on the default camera rotation.
        return base.Rotate(horizontalMovement, verticalMovement, immediatePosition);
    }

    /// <summary>
    /// Calculates the direction that the camera should look towards.
    /// </summary>
    /// <param name="lookPosition">The position that the camera should look towards.</param>
    /// <param name="characterLookDirection">Should the character's look direction be used?</param>
    /// <param name="layerMask">Specifies the layermask which objects that the look direction will hit.</param>
    /// <param name="includeRecoil">Should the camera's recoil be included in the look direction?</param>
    /// <param name="includeMovementSpread">Should the movement spread be included in the look direction?</param>
    /// <returns>The look direction.</returns>
    public override Vector3 LookDirection(Vector3 lookPosition, bool characterLookDirection, int layerMask, bool includeRecoil, bool includeMovementSpread)
    {
        // True whenever frameCount is greater than the attach frame minus 3, which includes every
        // frame after attaching. While detached, the look direction is the camera's forward and
        // the offsets are zeroed.
        if (!m_ControllingCamera && m_IsAttachedFrame - 3 < Time.frameCount)
        {
            m_HorizontalCameraOffset = 0;
            m_VerticalCameraOffset = 0;
            return CameraController.transform.forward;
        }

        return base.LookDirection(lookPosition, characterLookDirection, layerMask, includeRecoil, includeMovementSpread);
    }
}
