using SYSALIN.Game.Player;
using Gameplay.SpacePlatforms;
using Opsive.UltimateCharacterController.Character.Abilities;
using System;
using UnityEngine;

/// <summary>
///     A class derived from the Ability class that handles the applicaiton of force from the ship to the player
///     depending on the player's coordinates in the context to the world.
/// </summary>
public partial class AtmosphereEffects : Ability
{
    // Stores the instance of the class containing character information
    public CharacterAtmosphericDataTracker CharacterAtmosphereData;
    // Stores the instance of the current player object
    public Player _player;
    // Stores the instance of the current platform the player is on
    public SpacePlatform currentPlatform;

    // Controllable force data
    [SerializeField] public bool pushForceEnabled = false;

    // Event callback for magnetic boot activation event
    public Action<float> OnMagneticBootsForceActivated;

    // Push force multiplier
    public const float FORCE_PUSH_MULT = 4f;

    /// <summary>
    /// A force as a fraction of a full push (100 units), from 0 to 1.
    /// </summary>
    public static float CalculatePushForcePercentage(float force)
    {
        return Mathf.Clamp01(force / 100f);
    }

    // Damage delay variables
    public float damageEnabledTime = 0f;
    /// <summary>
    /// Seconds to wait after CheckDisableDamage before damage is turned off while the ability is
    /// active.
    /// </summary>
    public float EnabledDamageInterval = 5f;
    public bool damageEnaled = false;

    // Getters/Setters ---------------------------------
    /// <summary>
    /// Inherited. Marks the ability as concurrent, allowing it to be activated alongside other abilities.
    /// </summary>
    public override bool IsConcurrent => true;
    /// <summary>
    /// Flag indicate whether a force will be enforced on the character based on the platform's magnet force.
    /// </summary>
    public bool PushForceEnabled { get => pushForceEnabled; set { pushForceEnabled = value; } }

    /// <summary>
    /// Inherited. Initializes the reference to the CharacterAtmosphericDataTracker.
    /// </summary>
    /// <param name="gameObject">The game object the ability is attached to.</param>
    public override void Initialize(GameObject gameObject)
    {
        base.Initialize(gameObject);

        CharacterAtmosphereData = GetComponent<CharacterAtmosphericDataTracker>();
    }

    /// <summary>
    /// Starts the ability and sets up event listeners.
    /// </summary>
    public override void AbilityStarted()
    {
        base.AbilityStarted();

        ((CustomCharacterLocomotion)CharacterLocomotion).OnPlatformSet += PlatformUpdate;
    }

    /// <summary>
    ///     Handles updating the platform the the player is currently on. Used to subscribe the value returned from the player's
    ///     current platform value pointed to CharacterLocomotion's platform update action.
    /// </summary>
    /// <param name="obj">The current platform to be set</param>
    public void PlatformUpdate(SpacePlatform obj)
    {
        currentPlatform = obj;
    }

    /// <summary>
    ///     Apply a force on the player via the use of a push force.
    /// </summary>
    /// <param name="force">The magnitude of the force applied on the character</param>
    public void PlatformForcePush(Vector3 force)
    {
        // Nothing happens while push force is disabled, so the carrier is never dereferenced in
        // that case.
        if (!PushForceEnabled)
            return;

        if (pushForceEnabled)
        {
            // The force magnitude is tripled, converted to a percentage and scaled by 4. For
            // example, a magnitude of 2 becomes percentage(6) times 4.
            _player.CarrierPlayer.CarryableInteract.ForceThrowCarrier(
                CalculatePushForcePercentage(
                    force.magnitude * 3) * FORCE_PUSH_MULT,
                transform.localRotation) ;
        }
    }

    /// <summary>
    ///     Enables the damage delay for the character.
    /// </summary>
    public void EnableDamage()
    {
        if (!damageEnaled)
        {
            damageEnaled = true;
        }
    }

    /// <summary>
    ///     Disables the damage, after a delay if the ability is active.
    /// </summary>
    public void CheckDisableDamage()
    {
        // An active ability delays the disable. The delayed call still does nothing if the ability
        // is active when it fires.
        if (IsActive)
        {
            StartCoroutine(SYSALIN.Utils.CoroutineUtils.DelaySeconds(DisableDamage, EnabledDamageInterval));
        }
        else
        {
            DisableDamage();
        }
    }

    /// <summary>
    ///     Disables the damage delay for the character.
    /// </summary>
    public void DisableDamage()
    {
        // Damage only turns off once the ability has stopped.
        if (!IsActive)
        {
            damageEnaled = false;
        }
    }

    /// <summary>
    ///     Ends the ability's operation.
    /// </summary>
    /// <param name="force">Indicates whether to stop forcefully</param>
    public override void AbilityStopped(bool force)
    {
        base.AbilityStopped(force);

        ((CustomCharacterLocomotion)CharacterLocomotion).OnPlatformSet -= PlatformUpdate;

        // Leaving with no zones left pushes the character along the last gravity direction.
        if (CharacterAtmosphereData.Zones.Count <= 0)
            PlatformForcePush(CharacterAtmosphereData.ActiveGravityDirection);
    }

    /// <summary>
    ///     Inherited. Updates the damange delay variable if the damage feature is active.
    /// </summary>
    public override void Update()
    {
        // The timer accumulates only while damage is enabled. Nothing shown resets it.
        if (damageEnaled)
        {
            damageEnabledTime += Time.deltaTime;
        }
    }

    /// <summary>
    ///     Unsubscribes to event listeners when the GameObject is being destroyed.
    /// </summary>
    public override void OnDestroy()
    {
        // Removes the handler even if the ability never started; removing a handler that is not
        // subscribed does nothing.
        ((CustomCharacterLocomotion)CharacterLocomotion).OnPlatformSet -= PlatformUpdate;
    }
}
