/*
 * Zero-gravity movement ability for the local player, started on button down and stopped on button
 * up. It can start only when the player is airborne or outside a gravity zone, and it cannot stop
 * while the player is grounded. Input callbacks write pilot thrust into the player's local physics
 * body, and UpdatePosition only applies climb snapping and clears the foot distance. A thrust
 * vector is exchanged over Photon through the ISyncAbility methods.
 */
using SYSALIN.Game.Player;
using SYSALIN.Input;
using SYSALIN.Network;
using SYSALIN.Ship;
using Gameplay.SpacePlatforms;
using Photon.Pun;
using UnityEngine;
using Opsive.UltimateCharacterController.Character;
using Opsive.UltimateCharacterController.Character.Abilities;
using UnityEngine.InputSystem;

[DefaultStartType(Ability.AbilityStartType.ButtonDown)]
[DefaultStopType(Ability.AbilityStopType.ButtonUp)]
[DefaultInputName("InSpaceControls")]
public partial class SwimZeroGrav : Ability, ISyncAbility, IInputActionMapRequest
{
    public bool isInGravityZone = false;
    public Vector3 thrustInputVal = new Vector3();
    public LocalPlayer localPlayer;
    
    public Vector3 _currentThrustVector;

    public Vector3 _movementVecPos = new Vector3(1f, 0.0f, 0.0f); // Right
    public Vector3 _movementVecNeg = new Vector3(-1f, 0.0f, 0.0f); // Left
    [SerializeField] public bool _inputDisabled = false;

    /// <summary>
    /// Uncontrolled thrust takes the place of pilot thrust whenever it is non-zero.
    /// </summary>
    public Vector3 ThrustInput => localPlayer.LocalPhysicsBody.UncontrolledThrust != Vector3.zero
        ? localPlayer.LocalPhysicsBody.UncontrolledThrust
        : localPlayer.LocalPhysicsBody.PilotThrust;

    public override bool IsConcurrent => true;
  public InputActionReferences InputActionReferences => InputActionReferenceCache.GetReference<InSpaceControlsInputActionMap>();

  public bool InputDisabled { get => _inputDisabled; set => _inputDisabled = value; }

  public override void Awake()
    {
        base.Awake();

        // Each of the three abilities that is present gets an FSM state listener; any that are
        // missing are skipped.
        m_CharacterLocomotion.TryGetAbility(out AimAbility aa);
        m_CharacterLocomotion.TryGetAbility(out RotationZeroGravity rz);
        m_CharacterLocomotion.TryGetAbility(out UCCSwimmingAbility sa);

        if (aa != null)
        {
            AddAbilityFSMStateListener(aa);
        }
        if (rz != null)
        {
            AddAbilityFSMStateListener(rz);
        }
        if (sa != null)
        {
            AddAbilityFSMStateListener(sa);
        }
    }

    public override void OnDestroy()
    {
        base.OnDestroy();
    }

    public override void AbilityStarted()
    {
        base.AbilityStarted();
    }

    public override void AbilityStopped(bool force)
    {
        base.AbilityStopped(force);
    }

    public override void SetEnabled(bool enabled)
    {
        base.SetEnabled(enabled);
    }



    public void EnableInput()
    {
        _inputDisabled = false;
    }

    public void DisableInput()
    {
      // The flag ensures the locomotion input is zeroed only on the first call, until EnableInput
      // clears it.
      if (!_inputDisabled)
        {
            _inputDisabled = true;
            m_CharacterLocomotion.SetInputVector(Vector2.zero, true, true);
        }
    }

    public void UpdateThrustAscent(InputAction.CallbackContext obj)
    {
      // Both ascent and descent replace the whole PilotThrust with a Z-only vector, so any X
      // component from horizontal input is dropped.
      localPlayer.LocalPhysicsBody.PilotThrust = new Vector3(0,0,obj.ReadValue<float>());
    }

    public void UpdateThrustDescent(InputAction.CallbackContext obj)
    {
      localPlayer.LocalPhysicsBody.PilotThrust = new Vector3(0,0,obj.ReadValue<float>());
    }

    public void SetInitialThrust()
    {


    }


    public void OnPlatformSet(SpacePlatform platform)
    {
        if (platform == null)
        {
            return;
        }
        // Only the local instance attaches its body to the platform; a refused attach is logged
        // and not retried.
        if (localPlayer.IsLocal)
        {
            if (!PhysicsEngine.Instance.TryAddBodyToPlatform(localPlayer.LocalPhysicsBody, platform))
            {
                Debug.LogError("Failed to add rb to platform");
            }

        }
    }
    public void SetIsGrounded(bool grounded)
    {
        localPlayer.IsGrounded = grounded;
  }


    public void SetIsInGravityZone(bool isIn)
    {
        isInGravityZone = isIn;
        // Inside a gravity zone locomotion gravity is off; outside it, gravity is on.
        if(isInGravityZone)
            m_CharacterLocomotion.EnableGravity = false;
        else
            m_CharacterLocomotion.EnableGravity = true;
    }



    /// <summary>
    /// Checks run in order. No local player blocks the start. Outside a gravity zone the base rules
    /// decide. Inside a zone, an IK tilt or being grounded blocks the start, and only an airborne
    /// player falls through to the base rules.
    /// </summary>
    public override bool CanStartAbility()
    {
        if (localPlayer == null)
        {
            return false;
        }
        if (!isInGravityZone)
        {
            return base.CanStartAbility();
        }
        if (localPlayer.IsIkTilt())
        {
            return false;
        }
        if (!localPlayer.IsGrounded)
        {
            return base.CanStartAbility();
        }
        return false;
    }

    public override bool CanStopAbility(bool force)
    {
        if (localPlayer == null)
        {
            return false;
        }
        // A grounded player cannot stop the ability, even when the stop is forced.
        if (!localPlayer.IsGrounded)
        {
            return base.CanStopAbility(force);
        }
        return false;
    }


    /// <summary>
    /// Applies movement of the character.
    /// </summary>
    public override void UpdatePosition()
    {
        if (m_CharacterLocomotion.TryGetAbility(out ClimbIKAbility climbAbility) && climbAbility.IsActive)
        {
            // The character is snapped to the flushed climb position only when the climb ability
            // reports a pending reset.
            if(climbAbility.ResetClimbPositionAccessor())
                m_CharacterLocomotion.transform.position = climbAbility.FlushClimbPosition();
        }
        // Cleared on every position update, whether or not a climb is active.
        m_CharacterLocomotion.FootDistance = 0f;
        
    }


    /// <summary>
    /// Like the ascent handlers, each axis handler replaces the whole vector: horizontal 1 then
    /// vertical 0.5 leaves PilotThrust at (0, 0, 0.5).
    /// </summary>
    public void UpdateThrustHorizontal(InputAction.CallbackContext obj) => localPlayer.LocalPhysicsBody.PilotThrust = new Vector3(obj.ReadValue<float>(), 0, 0);
    public void UpdateThrustVertical(InputAction.CallbackContext obj) => localPlayer.LocalPhysicsBody.PilotThrust = new Vector3(0, 0, obj.ReadValue<float>());

    /// <summary>
    /// Determine to sync an ISyncedObject.
    /// </summary>
    /// <param name="stream">Contains incoming or outgoing packages.</param>
    public void WriteData(PhotonStream stream)
    {
        // Photon can send a Vector3 directly, and ReadData casts it back.
        stream.SendNext(thrustInputVal);
    }

    public void ReadData(PhotonStream stream)
    {
        thrustInputVal = (Vector3) stream.ReceiveNext();
    }

    public bool ShouldWrite => true;

    public void RemoteUpdate()
    {
        
    }

    public void RemoteFixedUpdate()
    {
        
    }

    bool ISyncAbility.IsActive => IsActive;
}
