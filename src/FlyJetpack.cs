/*
 * Lets the character fly with a jetpack as an Opsive ability. Holding the input starts it and
 * releasing stops it, unless it is refused on the ground, in a gravity zone or under certain stat
 * tags. While active it subscribes ascend, descend, planar and dash actions, which write into
 * thrustInputVal, _thrustUp/_thrustDown and the dash fields. Each UpdatePosition turns these into
 * a smoothed thrust step and an optional dash step, each added to _lastPosition only if a capsule
 * cast against the platform layers is clear. It then moves the jetpack attribute, drains or
 * restores the player, and writes the position to the locomotion. Over the network the owner sends
 * the normalized thrust direction, which remote copies replay through UpdateThrust, RemoteUpdate
 * and RemoteFixedUpdate.
 */
using System;
using UnityEngine;
using Opsive.UltimateCharacterController.Character.MovementTypes;
using Opsive.UltimateCharacterController.Character;
using Opsive.UltimateCharacterController.Traits;
using Opsive.UltimateCharacterController.Character.Abilities;
using Opsive.UltimateCharacterController.Utility;
using Opsive.UltimateCharacterController.Character.Abilities.Items;
using Opsive.UltimateCharacterController.Utility.Builders;
using FMOD.Studio;
using FMODUnity;
using SYSALIN;

using UnityEngine.InputSystem;
using System.Linq;
using Gameplay.Utilities;
using SYSALIN.Game.Player;
using SYSALIN.Input;
using SYSALIN.Client.UI;
using SYSALIN.Network;
using Photon.Pun;
using Attribute = Opsive.UltimateCharacterController.Traits.Attribute;

[DefaultStartType(AbilityStartType.ButtonDown), DefaultStopType(AbilityStopType.ButtonUp), DefaultInputName("InSpaceControls")]
public partial class FlyJetpack : Ability, ISyncAbility
{
    /// <summary>
    /// Only these two layers make up environmentLayerMask, so collision checks see nothing else.
    /// </summary>
    public const string MOVINGPLATFORM_LAYER_NAME = "MovingPlatform";
    public const string STATICPLATFORM_LAYER_NAME = "StaticPlatform";
    public const string SHAKE_ID = "JetpackDash";
    /// <summary>
    /// Hashes for the animator floats set in UpdateAnimator, computed once instead of per frame.
    /// </summary>
    public static readonly int HorizontalMovement = Animator.StringToHash("HorizontalMovement");
    public static readonly int ForwardMovement = Animator.StringToHash("ForwardMovement");
    public static readonly int Height = Animator.StringToHash("Height");

    public Action<bool> onJetpackStateChanged;
    public Action<bool> OnAbilityActiveChange;

    [SerializeField]
    public bool _jetpackRepositioningActive = false;
    [SerializeField]
    public bool _jetpackInputEnabled = false;

    [SerializeField, EventRef(MigrateTo = nameof(dashSfxReference))]
    public string dashSfx;
    [SerializeField]
    public EventReference dashSfxReference;
    [SerializeField]
    public Animator bodyAnimator;



    public float thrustForceMultiplier = 3; // Influences how strong the player bursts while thrusting. Opsive: 1

    public float dashForceMultiplier = 6; // Influences how strong the player bursts while dashing. Opsive 6

    public Vector3 _thrusterAnimationSpeed = new Vector3(0.1f, 0.1f, 0.4f);
    public float _thrusterAnimationTransitionSpeed = 1f;


    /// <summary>
    /// Length applied to the upward and backward probes in TryStartDashMalfunction.
    /// </summary>
    public const float CANCEL_DASH_FORWARD_DISTANCE = 1.5f;



    public bool isInGravityZone = false;

    public Vector3 thrustInputVal = Vector3.zero;

    public bool isDashActive = false;
    public Vector3 dashInputVal = Vector3.zero;

    /// <summary>
    /// Found lazily in CanStartAbility from the character's children. UpdatePosition and
    /// StartDashInput read its Value, so it must have been resolved by an earlier start attempt.
    /// </summary>
    public Attribute _attribute = null;

    public float _thrustUp = 0;
    public float _thrustDown = 0;

    public EventInstance _dashSfxInstance;

    /// <summary>
    /// Seconds left in the current dash and before the next dash may begin; UpdatePosition
    /// decrements both by Time.fixedDeltaTime.
    /// </summary>
    public float _dashTime = 0f;
    public float _dashCooldown = 0f;

    public LocalPlayer localPlayer;

    /// <summary>
    /// Tag set read throughout the class (Grounded, GravityZone, Paused, Stun1, NoJetPack). It is
    /// added to the local player's ability stats on start and removed in OnDestroy.
    /// </summary>
    public StatTagCollection ajr = new StatTagCollection();

    public int environmentLayerMask;

    public Action<bool> OnJetpackStateChanged { get => onJetpackStateChanged; set => onJetpackStateChanged = value; }
    public EventReference DashSfx { get => dashSfxReference; set => dashSfxReference = value; }
    public Animator BodyAnimator { get => bodyAnimator; set => bodyAnimator = value; }
    public float ThrustForceMultiplier { get => thrustForceMultiplier; set => thrustForceMultiplier = value; }
    public float DashForceMultiplier { get => dashForceMultiplier; set => dashForceMultiplier = value; }
    public bool IsDashActive => isDashActive;
    public Vector3 Thrust => thrustInputVal;
    /// <summary>
    /// Reports 1 to the ability's animator data while flying without a dash and 0 while dashing.
    /// </summary>
    public override int AbilityIntData => !isDashActive ? 1 : 0;
    public Vector3 ThrustInput => thrustInputVal;
    public StatTagCollection Stats { get => ajr; set => ajr = value; }
    public InputActionReferences InputActionReferences => localPlayer.inputActionReferences;
    public bool InputDisabled { get => _inputDisabled; set => _inputDisabled = value; }

    [SerializeField]
    public bool _inputDisabled = false;

    public Vector3 _lastPosition;

    public Vector3 _currentThrustVector;
    public override void Awake()
    {
        environmentLayerMask = LayerMask.GetMask(STATICPLATFORM_LAYER_NAME, MOVINGPLATFORM_LAYER_NAME);
        base.Awake();
        localPlayer = LocalPlayer.INSTANCE;
        // Input enabling follows the local player's enable and disable events; OnDestroy removes
        // these handlers again.
        localPlayer.onEnable += EnableInput;
        localPlayer.onDisable += DisableInput;
    }


    public override void OnDestroy()
    {
        base.OnDestroy();

        localPlayer.RemoveAbilityStats(ajr);
        localPlayer.onEnable -= EnableInput;
        localPlayer.onDisable -= DisableInput;

    }

    public override void AbilityStarted()
    {
        base.AbilityStarted();
        OnJetpackStateChanged?.Invoke(true);
        OnAbilityActiveChange?.Invoke(true);
        _currentThrustVector = Vector3.zero;
        _lastPosition = m_Transform.position;
        _thrustUp = 0;
        _thrustDown = 0;
        // Both performed and canceled are subscribed, so releasing a control reads its resting
        // value of zero and clears that thrust component.
        localPlayer.inputActionReferences.EVAAscend.action.performed += UpdateThrustAscent;
        localPlayer.inputActionReferences.EVAAscend.action.canceled += UpdateThrustAscent;

        localPlayer.inputActionReferences.EVADescend.action.performed += UpdateThrustDescent;
        localPlayer.inputActionReferences.EVADescend.action.canceled += UpdateThrustDescent;

        localPlayer.inputActionReferences.Horizontal.action.performed += UpdateThrustHorizontal;
        localPlayer.inputActionReferences.Horizontal.action.canceled += UpdateThrustHorizontal;
        localPlayer.inputActionReferences.Vertical.action.performed += UpdateThrustVertical;
        localPlayer.inputActionReferences.Vertical.action.canceled += UpdateThrustVertical;

        // Dash listens to performed only; it ends through _dashTime or a collision, not on
        // release.
        localPlayer.inputActionReferences.EVADash.action.performed += StartDashInput;

        var slot = EquipmentSlot.Head;
        int[] indices = PlayerHandsSystem.JetpackArray;
        ushort equipmentTypeIndex = (ushort)AvatarType.Jetpack;
        // Toggles the jetpack avatar for the Head slot using the Head entry of JetpackArray; the
        // step is skipped when that array is null or empty, and the returned value is discarded.
        if (indices != null && indices.Length > 0)
        {
            ushort equipmentSetIndex = (ushort)indices[(int)slot];
            ushort equipmentModelIndex = 0;
            bool enable = false;
            bool force = false;
            _ = AvatarManager.INSTANCE.Toggle(localPlayer.m_Player.info.Id, slot, equipmentTypeIndex, equipmentSetIndex, equipmentModelIndex, enable, force);
        }

        localPlayer.AddAbilityStats(ajr);

    }

    // Called when the ability is stopped.
    public override void AbilityStopped(bool force)
    {
        base.AbilityStopped(force);
        // Removes exactly the handlers added in AbilityStarted, so repeated starts do not stack
        // callbacks.
        localPlayer.inputActionReferences.EVADash.action.performed -= StartDashInput;

        localPlayer.inputActionReferences.EVAAscend.action.performed -= UpdateThrustAscent;
        localPlayer.inputActionReferences.EVAAscend.action.canceled -= UpdateThrustAscent;

        localPlayer.inputActionReferences.EVADescend.action.performed -= UpdateThrustDescent;
        localPlayer.inputActionReferences.EVADescend.action.canceled -= UpdateThrustDescent;

        localPlayer.inputActionReferences.Horizontal.action.performed -= UpdateThrustHorizontal;
        localPlayer.inputActionReferences.Horizontal.action.canceled -= UpdateThrustHorizontal;
        localPlayer.inputActionReferences.Vertical.action.performed -= UpdateThrustVertical;
        localPlayer.inputActionReferences.Vertical.action.canceled -= UpdateThrustVertical;

        var slot = EquipmentSlot.Head;
        ushort equipmentTypeIndex = (ushort)AvatarType.Jetpack;
        // On stop, the Head slot is set from the NoEquipmentSets entry instead of JetpackArray.
        ushort equipmentSetIndex = (ushort)PlayerHandsSystem.NoEquipmentSets[(int)slot];
        ushort equipmentModelIndex = 0;
        bool enable = false;
        bool forceRemove = false;
        _ = AvatarManager.INSTANCE.Toggle(localPlayer.m_Player.info.Id, slot, equipmentTypeIndex, equipmentSetIndex, equipmentModelIndex, enable, forceRemove);
        OnJetpackStateChanged?.Invoke(false);
        OnAbilityActiveChange?.Invoke(false);
    }

    public void EnableInput()
    {
        _inputDisabled = false;
    }

    public void DisableInput()
    {
        _inputDisabled = true;
    }

    public void UpdateThrustHorizontal(InputAction.CallbackContext obj)
    {
        // Horizontal input goes to x and vertical to z. Both stay in the character's local space
        // until UpdateThrust transforms them.
        thrustInputVal.x = obj.ReadValue<float>();
    }

    public void UpdateThrustVertical(InputAction.CallbackContext obj)
    {
        thrustInputVal.z = obj.ReadValue<float>();
    }

    public void UpdateThrustAscent(InputAction.CallbackContext obj)
    {
        _thrustUp = obj.ReadValue<float>();
    }

    public void UpdateThrustDescent(InputAction.CallbackContext obj)
    {
        _thrustDown = obj.ReadValue<float>();
    }

    public override void SetEnabled(bool enabled)
    {
        base.SetEnabled(enabled);
    }

    /// <summary>
    /// The jetpack item turns flight on when equipped and off when put away.
    /// </summary>
    public void EnableAbility() => SetEnabled(true);

    public void DisableAbility() => SetEnabled(false);

    public void SetIsGrounded(bool grounded)
    {
        // Landing tags Grounded and stops an active flight; CanStopAbility allows a Grounded stop
        // unless Paused is also tagged.
        if (grounded)
        {
            ajr.Tag("Grounded");
            if (IsActive) StopAbility();
        }
        else ajr.Untag("Grounded");
    }

    public void SetIsInGravityZone(bool isIn)
    {
        isInGravityZone = isIn;
        // Entering a zone requests a stop whether or not the ability is active; leaving it only
        // removes the tag.
        if (isIn)
        {
            ajr.Tag("GravityZone");
            StopAbility();
        }
        else
            ajr.Untag("GravityZone");
    }

    public override bool CanStartAbility()
    {
        // Tag and input checks come before the attribute lookup, so _attribute is first resolved
        // on a start attempt that gets past them.
        if (ajr.Taggeds("NoJetPack") || InputDisabled) return false;

        // GetComponentInChildren runs only while the field is null; a failed search leaves it
        // null, and the next attempt searches again.
        _attribute ??= m_GameObject.GetComponentInChildren<Attribute>();

        // Jetpack doesnt trigger on the ground or while affected by gravity zones
        if (isInGravityZone || ajr.Taggeds("Grounded")) return false;

        return base.CanStartAbility();
    }

    /// <summary>
    /// Can the ability be stopped?
    /// </summary>
    /// <param name="force">Is the ability being forcefully stopped?</param>
    /// <returns></returns>
    public override bool CanStopAbility(bool force)
    {
        // Paused add-on does not allow ability to stop
        if (ajr.Taggeds("Paused")) return false;

        // Stops when grounded
        if (ajr.Taggeds("Grounded")) return true;

        // Stops when gravity zone kicks in
        if (isInGravityZone) return true;

        return base.CanStopAbility(force);
    }

    /// <summary>
    /// Updates the position.
    /// </summary>
    public override void UpdatePosition()
    {
        // A zero vector counts as not yet set and is replaced by the current position before any
        // step is added.
        if (_lastPosition == Vector3.zero)
        {
            // Setting up values to avoid nullptr
            _lastPosition = m_Transform.position;
            _currentThrustVector = Vector3.zero;
        }

        // Squared magnitudes under 0.001 (a length of about 0.03) count as no input.
        bool isThrusting = thrustForceMultiplier > 0 && thrustInputVal.sqrMagnitude > 0.001f;
        bool isDashing = dashForceMultiplier > 0 && dashInputVal.sqrMagnitude > 0.001f && _attribute.Value > 0;

        // Busy Emoting Buffs Thrust
        if (isThrusting) thrustForceMultiplier *= localPlayer.IsBusyEmotting() ? 1.5f : localPlayer.GetEmoteSpeedBuff();

        //**** THRUST
        Vector3 thrustVector = (_thrustUp - _thrustDown) * 2 * Vector3.up + thrustInputVal;
        // Ascend minus descend is doubled before normalizing, so vertical input outweighs planar
        // input: ascend plus full forward gives (0,2,1), which normalizes to about (0,0.89,0.45).
        // With no input the zero vector stays zero.
        thrustVector = thrustVector.normalized;
        // UpdateThrust reads thrustForceMultiplier, so the emote buff is multiplied in just before
        // this call and divided out after it. A multiplier of 3 while busy emoting becomes 4.5 for
        // this call and then returns to 3.
        UpdateThrust(thrustVector);

        // Thrust Speed Debuff
        if (isThrusting) thrustForceMultiplier *= 1f / (localPlayer.IsBusyEmotting() ? 1.5f : localPlayer.GetEmoteSpeedBuff());

        //**** DASH
        if (_dashCooldown > 0)
        {
            // The cooldown ticks in fixed steps. A blocked dash sets it to 1 and CancelDash sets
            // it to 2, and StartDashInput waits for it to reach zero.
            _dashCooldown -= Time.fixedDeltaTime;
        }

        if (isDashActive && _dashTime > 0)
        {
            // Busy Emoting Buffs Dash
            var dashInput = dashInputVal * dashForceMultiplier * (localPlayer.IsBusyEmotting() ? 1.5f : localPlayer.GetEmoteSpeedBuff()) * Time.deltaTime;

            // A clear path moves _lastPosition and spends one fixed step of the 0.1 s dash, so at
            // a 0.02 fixed step an unobstructed dash lasts about five steps. A blocked dash ends
            // at once with a 1 s cooldown.
            if (!CheckCollisionInDirection(dashInput))
            {
                _lastPosition += dashInput;
                _dashTime -= Time.fixedDeltaTime;
            }
            else
            {
                isDashActive = false;
                _dashTime = 0;
                _dashCooldown = 1;
            }
        }

        // Update Traits
        float tempAttributeValue = _attribute == null ? 0 : _attribute.Value;

        // FIXED FOR GRAPPLE HOOK BLINK EXPLOIT
        _attribute?.SetValue(Mathf.Min(
            _attribute.Value + Time.fixedDeltaTime * (!isThrusting ? 1 : -1) + Time.fixedDeltaTime * ((!isThrusting || !isDashActive) ? 1 : -4),
            _attribute.MaxValue));

        // Being grounded refills the attribute to its maximum, which overrides the per-step change
        // computed just above.
        if (m_CharacterLocomotion.IsGrounded())
        {
            _attribute?.SetValue(_attribute.MaxValue);
        }

        // Calculating Drain and Restore
        float attributeChange = ((_attribute == null ? 0 : _attribute.Value) - tempAttributeValue) / Time.fixedDeltaTime;
        // attributeChange is the per-second change this step, measured from tempAttributeValue.
        // Not thrusting adds fixedDeltaTime twice (+2/s). Thrusting with no active dash nets 0.
        // Thrusting while isDashActive nets -5/s, that is -1 plus -4. A rise goes to Drain, and a
        // fall goes to Restore as a positive amount.
        localPlayer.Drain(Mathf.Max(0, attributeChange));
        if (attributeChange < 0) localPlayer.Restore(-attributeChange);

        // CanStopAbility(false) is false while Paused is tagged, so during a pause _lastPosition
        // keeps accumulating but is not applied.
        if (CanStopAbility(false))
        {
            // The accumulated position is written only while the ability is allowed to stop.
            m_CharacterLocomotion.SetExternalPosition(_lastPosition, Time.deltaTime);
        }
    }

    public bool CheckCollisionInDirection(Vector3 direction)
    {
        // Characters with a radius under 0.1 skip the cast and report no collision.
        if (m_CharacterLocomotion.Radius < 0.1f)
        {
            return false;
        }

        // The cast sweeps a 0.8 radius capsule from the feet to Height above them for a fixed 0.1
        // units. The length of direction does not change the distance checked; only its direction
        // does.
        if (Physics.CapsuleCast(m_Transform.position, m_Transform.position + Vector3.up * m_CharacterLocomotion.Height, 0.8f, direction, out _, 0.1f, environmentLayerMask))
        {
            return true;
        }
        else return false;

    }

    public void UpdateThrust(Vector3 thrustVector)
    {
        // Moving halfway toward the new world-space direction each step smooths changes: from
        // rest, a held constant input reaches 50%, 75% and 87.5% of it over three steps.
        _currentThrustVector = Vector3.Lerp(_currentThrustVector, m_Transform.TransformVector(thrustVector), 0.5f);
        var distance = _currentThrustVector * thrustForceMultiplier * Time.deltaTime;
        // A blocked step is dropped whole, while the smoothed vector keeps its new value.
        if (!CheckCollisionInDirection(distance))
        {
            _lastPosition += distance;
        }
    }
    public void CancelDash()
    {
        isDashActive = false;
        _dashTime = 0;
        _dashCooldown = 2;
    }

    public bool TryStartDashMalfunction()
    {
        // The ability is force-stopped first. The dash fields are still read afterwards, since
        // stopping does not reset them.
        StopAbility(true);
        if (isDashActive)
        {
            // CancelDash only resets the dash state; the checks below still run and decide the
            // return value.
            if (CheckCollisionInDirection(m_Transform.up * CANCEL_DASH_FORWARD_DISTANCE)) CancelDash();
            if (CheckCollisionInDirection(-m_Transform.forward * CANCEL_DASH_FORWARD_DISTANCE)) CancelDash();
            bool hitSurface = false; Vector3 rayHitPos = new Vector3();
            // The result depends on a surface below. On a hit, the hit point of a second cast
            // along -up becomes cachedMalfunctionLocation and startDeath is set. Without a hit,
            // the method returns false and sets neither.
            if (CheckCollisionInDirection(Vector3.down * localPlayer.GetMaxRaycastDistance()))
            {
                //Compute Hit position - assuming m_Transform.up would always be the reversed normal of any surface hit
                if (Physics.CapsuleCast(m_Transform.position, m_Transform.position + Vector3.up * m_CharacterLocomotion.Height, 0.8f, m_Transform.up * -2, out var hit, 0.1f, environmentLayerMask))
                {
                    hitSurface = true;
                    rayHitPos = hit.point;
                }
            }
            if (hitSurface) localPlayer.cachedMalfunctionLocation = rayHitPos;
            else return false; // Dont die!!
            localPlayer.startDeath = true;
            return true;
        }
        return false;
    }
    public void StartDashInput(InputAction.CallbackContext obj)
    {
        // temp is a tenth of the planar input length, so the 0.1 minimum requires an input length
        // of at least 1. Diagonal input (1,0,1) has length 1.414, gives temp 0.141, and makes the
        // dash vector (0.141,0,0.141).
        var temp = thrustInputVal.magnitude * 0.1f;
        // Requires an avatar, a false Taggeds result for Stun1/NoJetPack, enabled input, an
        // attribute of at least 0.4, a finished cooldown, and no gravity zone.
        if (localPlayer.HasAvatar() && !ajr.Taggeds("Stun1", "NoJetPack") && !InputDisabled && _attribute.Value >= 0.4 && _dashCooldown <= 0 && !isInGravityZone && temp >= 0.1f)
        {
            dashInputVal = thrustInputVal * temp;
            isDashActive = true;
            _dashTime = 0.1f;
            // Seeding the smoothed thrust with the dash vector makes the next UpdateThrust blend
            // from it.
            _currentThrustVector = dashInputVal;
            PlayDashSfx(true);
        }
    }

    public void PlayDashSfx(bool isPressed)
    {
        if (isPressed)
        {
            // The string path is preferred when set, then the EventReference. If neither is set,
            // the previous instance is started again.
            if (dashSfx.HasValue())
            {
                _dashSfxInstance = dashSfx.EventInstance();
            }
            else if (!dashSfxReference.IsNull)
            {
                _dashSfxInstance = dashSfxReference.EventInstance();
            }
            // The cutscene parameter is reset to 0 and raised to 1 only for a Cutscene interior,
            // so a reused instance does not keep the old value.
            _dashSfxInstance.setParameterByName(Interior.CUTSCENE_PARAM, 0);
            if (localPlayer.CheckInterior() == Interior.Cutscene)
            {
                _dashSfxInstance.setParameterByName(Interior.CUTSCENE_PARAM, 1);
            }
            _dashSfxInstance.setParameterByName("isThrusterFiring", 0f);
            _dashSfxInstance.start();
        }
        else
        {
            // FMOD release marks the instance for destruction once it stops; playback already
            // running is not cut off.
            _dashSfxInstance.release();
        }

    }
    /// <summary>
    /// Updates the animator variables.
    /// </summary>
    public override void UpdateAnimator()
    {
        // Some model may not have an animator    
        if (m_Animator == null) return;

        // Subtracting z keeps only sideways input, and subtracting x keeps only forward input;
        // each is then projected on the matching character axis.
        Vector3 horizontalThrustInput = thrustInputVal - Vector3.forward * thrustInputVal.z;
        Vector3 forwardThrustInput = thrustInputVal - Vector3.right * thrustInputVal.x;
        // The Height float equals twice (ascend − descend) plus one: ascend held gives 3, descend
        // held gives −1, and neither gives 1.
        Vector3 relativeHeight = m_Transform.up * ((_thrustUp - _thrustDown) * 2) + m_Transform.up;

        m_Animator.SetFloat(HorizontalMovement, Vector3.Dot(m_Transform.right, horizontalThrustInput));
        m_Animator.SetFloat(ForwardMovement, Vector3.Dot(m_Transform.forward, forwardThrustInput));
        m_Animator.SetFloat(Height, Vector3.Dot(m_Transform.up, relativeHeight));

        // The thruster floats are damped toward the fixed targets in _thrusterAnimationSpeed at
        // _thrusterAnimationTransitionSpeed.
        m_Animator.SetFloat("ThrusterR", _thrusterAnimationSpeed.x, _thrusterAnimationTransitionSpeed, Time.deltaTime);
        m_Animator.SetFloat("ThrusterL", _thrusterAnimationSpeed.y, _thrusterAnimationTransitionSpeed, Time.deltaTime);
        m_Animator.SetFloat("ThrusterB", _thrusterAnimationSpeed.z, _thrusterAnimationTransitionSpeed, Time.deltaTime);


        // Each body value is written back as the value just read, through the damped overload with
        // 0.8.
        if (bodyAnimator.isInitialized)
        {
            float x, z;
            x = bodyAnimator.GetFloat("MovementX");
            z = bodyAnimator.GetFloat("MovementZ");

            bodyAnimator.SetFloat("MovementX", x, 0.8f, Time.deltaTime);
            bodyAnimator.SetFloat("MovementZ", z, 0.8f, Time.deltaTime);
        }
    }

    // Animate body exactly as Opsive Wants it to
    public void SimpleAnimateBody()
    {
        UpdateAnimator();
    }

    public void WriteData(PhotonStream stream)
    {
        // Sends the same normalized direction that UpdatePosition builds, not a position. ReadData
        // must consume exactly one Vector3 per write.
        Vector3 thrustVector = (_thrustUp - _thrustDown) * 2 * Vector3.up + thrustInputVal;
        thrustVector = thrustVector.normalized;
        stream.SendNext(thrustVector);
    }

    public void ReadData(PhotonStream stream)
    {
        // Remote copies apply the direction with their own multiplier, smoothing and collision
        // check against their _lastPosition.
        Vector3 thrustVector = (Vector3)stream.ReceiveNext();
        UpdateThrust(thrustVector);
    }

    public bool ShouldWrite => true;

    public void RemoteUpdate()
    {
        UpdateAnimator();
    }

    public void RemoteFixedUpdate()
    {
        // Runs the full UpdatePosition, including the attribute update and the Drain/Restore
        // calls.
        UpdatePosition();
    }

    public void SetInitialThrust()
    {
        // Same reset as at the start of AbilityStarted; seeding _lastPosition from the transform
        // keeps UpdatePosition from using an old target.
        _currentThrustVector = Vector3.zero;
        _lastPosition = m_Transform.position;
        _thrustUp = 0;
        _thrustDown = 0;
    }
    bool ISyncAbility.IsActive => IsActive;
}
