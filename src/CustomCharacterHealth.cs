/*
 * Keeps the character's health in the attribute manager's "Health" attribute and applies damage,
 * healing and death to it. Start looks up the attribute and schedules a repeating passive heal.
 * That heal is skipped while the last damage is too recent and is boosted by an equipped health
 * ability perk. Damage is capped at current health and records a death cause from the attacker's
 * stats, and reaching zero calls Die, which marks the character dead and hands the death to the
 * owning Player. For remote copies, SetRemoteHitPoints either mirrors a received value or, at or
 * below 0.01, runs the dead state, ragdoll reaction, UI and a delayed death notification.
 */
using System;
using System.Collections;
using BufferedEvents;
using BufferedEvents.Impacts;
using SYSALIN.Client.Combat;
using SYSALIN.Game;
using SYSALIN.Game.Player;
using SYSALIN.Space;
using Gameplay.Damage;
using Gameplay.Tags;
using Gameplay.Utilities;
using Opsive.Shared.StateSystem;
using Opsive.UltimateCharacterController.Character.MovementTypes;
using Opsive.UltimateCharacterController.Events;
using Opsive.UltimateCharacterController.Networking;
using Opsive.UltimateCharacterController.Traits;
using ResourceAssets;
using UnityEngine;
using UnityEngine.Serialization;
using Attribute = Opsive.UltimateCharacterController.Traits.Attribute;

public partial class CustomCharacterHealth : StateBehavior, IDamageable, IDamageReceiver, IHitReceiver, ISelfReferencingResourceAsset, IStatCollectionHolder, ITaggable
{
    [SerializeField] private DefenseType _defenseType;
    public AttributeManager AttributeManager;
    public Attribute        CharacterAttribute;
    public const string ATTRIBUTE_NAME = "Health";
    
    public DefenseType DefenseType
    {
        get => _defenseType;
        set => _defenseType = value;
    }

    [FormerlySerializedAs("pivotCentralPosition")]
    [FormerlySerializedAs("overridenAITargetingPosition")]
    [SerializeField] public Transform centralPosition;
    [SerializeField] public CsTag[]    csTags;
    public float HPValueAfterRespawn;
    /// <summary>
    /// Set by Die and SetRemoteHitPoints. Once true, it makes hits, further Die calls and remote
    /// health updates return early.
    /// </summary>
    public bool IsDead;
    
    public Vector3 CentralPosition => centralPosition.position;
    public float MaxHitPointsValue => 1f;
    public CsTag[] CsTags => csTags;
    
    public Player _player;
    public DeathCause? _lastDeathCause;
    public DeathCause? LastDeathCause
    {
        get => _lastDeathCause;
        set => _lastDeathCause = value;
    }

    public IDamageable DamageableElement => this;

    #region damage stuff
    [NonSerialized]
    public Action<DamageType, ImpactSize> OnDamageTaken;

    [NonSerialized]
    public Action OnHealing;
    
    public bool IsInvulnerable { get; set; }
    public bool IsDestroyed { get; }

    public int GetViewID()
    {
        return default;
    }

    #endregion
    
    #region tagging
    public float StartingHitPoints => 1f;
    public float EstimatedHitPoints { get; set; }

    public Action<DamageType> OnDamageTakenLocal;

    public const float CHARACTER_SMALL_DAMAGE_THRESHOLD = 0.05f;

    public const float CHARACTER_LARGE_DAMAGE_THRESHOLD = 0.25f;

    public GUIDUnion ContainerGuid { get; set; }

    public Transform HolderTransform => transform;
    #endregion

    #region Stats
    public StatTagCollection Stats { get; set; }
    #endregion
    
    public bool AmOwner { get; }
    public Transform Transform => transform;
    public GameObject GameObject => gameObject;

    public RepeatEventScheduler.RepeatEventHandle passiveHealingEventHandle;

    public override void Awake()
    {
        base.Awake();
        // Start depends on this lookup, so Awake must run first.
        AttributeManager = GetComponent<AttributeManager>();
    }

    public void Start()
    {
        CharacterAttribute = AttributeManager.GetAttribute(ATTRIBUTE_NAME);
        // Without a "Health" attribute, passive healing is never scheduled.
        if (CharacterAttribute == null)
        {
            return;
        }
        
        passiveHealingEventHandle = Scheduler.CreateEvent(this, Constants.cHealthPassiveTickSeconds);
        passiveHealingEventHandle.SubscribeRunning(PassiveHealing);
        Scheduler.RunEvent(passiveHealingEventHandle);
    }

    public void OnPassiveHealingIntervalChange()
    {
        passiveHealingEventHandle.DelayTimerTicks = Constants.cHealthPassiveTickSeconds;
    }

    public void RegisterPassiveHealing()
    {
        // Creates a fresh handle each call and overwrites the stored one.
        passiveHealingEventHandle = Scheduler.CreateEvent(this, Constants.cHealthPassiveTickSeconds);
        passiveHealingEventHandle.SubscribeRunning(PassiveHealing);
        Scheduler.RunEvent(passiveHealingEventHandle);
    }

    public void PassiveHealing()
    {
        // if last damage time too recent, don't heal passively
        if ((DateTime.UtcNow - _lastDamageTime).TotalSeconds <= _restartHealingDuration) return;
        
        // With the perk, healing grows with missing health and is cut to a whole number. For
        // example, a rate of 0.1, a maximum of 100 and a value of 40 add 6.
        var healAmt = Constants.cPassiveHealingPerTick;
        if (_player.PerkLoader.PerkIsEquipped(Constants.cHealthAbilityPerk))
        {
            var abilityPerk = (HealthAbilityPerk)_player.PerkLoader.AbilityPerkMap[Constants.cHealthAbilityPerk];
            healAmt += (int)(abilityPerk.healToMaxHpPerSecondPerDelta * (CharacterAttribute.MaxValue - CharacterAttribute.Value));
        }
        Heal(healAmt);
    }
    
    public void OnMaxHealthChanged()
    {
    }
    
    #region Interface
    /// <summary>
    /// Through the interface, hit points come from the health bar's slider. The public HitPoints
    /// method returns the attribute value instead.
    /// </summary>
    float IDamageable.HitPoints => PlayerUI.main.HealthBar.implicitSliding;
    public void ApplyDamageEffectType(DamageType damageType, ImpactSize vfxSize)
    {
    }

    /// <summary>
    /// Records the damage type, then applies the damage unchanged. The point, the rotation and the
    /// friendly-fire flag do not affect the result.
    /// </summary>
    public void ApplyHitDamage(float damage, OrbitObject attacker, DamageType damageType, Vector3 point, Quaternion rotation, bool friendlyFire = false)
    {
        // if the player is dead, simulate hits don't count
        if (IsDead)
        {
            return;
        }

        _lastDamageType = damageType;
        ApplyRawDamage(damage, attacker);
    }

    public float CalculateRawDamage(float damage, OrbitObject source, DamageType damageType, Vector3 point, Quaternion rotation,
                                    bool                             friendlyFire = false)
    {
        return damage;
    }

    public void InformOfHit(IDamageReceiver target, float damage, OrbitObject source, ImpactSize impactSize, DamageType damageType,
                            Vector3                 point,  Quaternion    rotation, bool IsMine = false)
    {
    }

    public void ApplyRawDamage(float damageGiven, OrbitObject           attacker)
    {
        // This is stamped before the invulnerability check, so blocked hits still postpone passive
        // healing.
        _lastDamageTime = DateTime.UtcNow;
        
        if (IsInvulnerable)
        {
            return;
        }
        
        // For example, 50 damage against 30 health removes 30, which brings the value to 0 and
        // triggers Die.
        var damageAmount = Mathf.Min(CharacterAttribute.Value, damageGiven);      // cap to our current HP

        // A hit with no attacker and nothing to remove leaves both the death cause and the health
        // unchanged.
        if (attacker == null && damageAmount == 0.0f)
            return;

        // Without an attacker, the cause is None.
        var deathCause = attacker != null ? attacker.Stats.GetOrDefault(StatsShip.DEATH_CAUSE_TYPE, DeathCause.None) : DeathCause.None;
        LastDeathCause = deathCause;
        
        CharacterAttribute.SetValue(CharacterAttribute.Value - damageAmount);
        if (CharacterAttribute.Value <= 0f)
        {
            Die(deathCause);
        }
    }
    
    /// <summary>
    /// Adds the amount and tags the update as a heal. No cap is applied in this method.
    /// </summary>
    public void Heal(float healAmount, OrbitObject source = null) {
        float newValue = CharacterAttribute.Value + healAmount;
        CharacterAttribute.SetValue(newValue, Attribute.UpdateType.Heal);
    }
    
    public float HitPoints() {
        return CharacterAttribute.Value;
    }
    #endregion

    /// <summary>
    /// Health ran out: the character's player dies of the cause, once.
    /// </summary>
    public void Die(DeathCause cause)
    {
        if (IsDead)
        {
            return;
        }

        IsDead = true;
        // When _player is unassigned, the Player is looked up on this object and its parents. If
        // none is found, the character still stays marked dead.
        var player = _player != null ? _player : GetComponentInParent<Player>();
        player?.Die(cause);
    }

    public void Revive()
    {
    }

    #region Refactored

    #region Stats modifiers
    public void ApplyMod(StatMod mod)
    {
        Stats.Add(mod.TagType, mod.TagValue, mod);
    }
    public void RemoveMod(IModifierSource mod)
    {
        Stats.Remove(mod);
    }
    public void RemoveAllResistancesOfDamageType(DamageType damageType) 
    {
        Stats.RemoveAllResistancesOfDamageType(damageType);
    }
    #endregion
    
    #region Network synchronisation
    public void SetRemoteHitPoints(float receivedValue)
    {
        if (IsDead)
            return;

        // Any received value at or below 0.01 counts as a death. Higher values are mirrored
        // directly.
        if (receivedValue <= 0.01f)
        {
            var death = gameObject.GetComponent<CharacterDeath>();
            var stateId = death.AssignedState;
            var state = StateManager.GetState(gameObject, stateId);
                    
            // Whenever the death component reaches its assigned state, that state is enabled if it
            // is not already active.
            death.OnStateChange += (currentState) =>
            {
                if (currentState.ID == stateId)
                {
                    if (!state.IsActive)
                        state.Enabled = true;
                }
            };

            // Runs on a later state change of the death component. It removes the hit component,
            // stops position and rotation updates, and restores visibility, input and colliders.
            // It then copies the death state into "DisableCharacter", clears the death and "Dead"
            // states, unsubscribes itself, and releases the docking cockpit.
            void OnDeathEnd()
            {
                var hit = GetComponentInParent<ICCharacterHit>();
                DestroyImmediate(hit, true);
                GetComponent<NetworkInfo>().IgnorePosRotUpdates = true;
                
                var character = GetComponent<Character>();
                character.SetIsVisible(true);
                character.EnableGameplayInput(true);
                character.EnableColliders(true);
                character.GetComponentInChildren<CapsuleCollider>().enabled = true;
                
                StateManager.DuplicateState(gameObject, stateId.ToString(), "DisableCharacter");
                StateManager.SetState(gameObject, stateId, false);
                StateManager.SetState(gameObject, "Dead", false);
                death.OnStateChange -= OnDeathEnd;
                
                if (DockingCockpit.main != null)
                    DockingCockpit.main.movementManager.StopPhysics = true;
                DockingCockpit.main?.Unoccupy();
            }
            death.OnStateChange += OnDeathEnd;

            // The ragdoll reaction is set before the "Dead" state is entered, and it is assigned
            // again when the timed task fires.
            var deathReaction = (StringAsset)"EnableRagdoll";
            
            death.DeathReaction = deathReaction;
            
            // Moves the first child back onto this object's origin before the dead state starts.
            transform.GetChild(0).transform.localPosition = Vector3.zero;
            
            StateManager.SetState(gameObject, "Dead", true);

            Scheduler.TaskTimed(gameObject, 1, () => { death.DeathReaction = deathReaction; });

            // Waits until the MFD content is Off, then sets health to zero and shows the death UI.
            StartCoroutine(DelayedNetworkNotification());
            
            // Any later value received for this character is then ignored.
            IsDead = true;
            
            PlayerMFDUI.main.HideMFD();

            // turrets must not explode the character over and over
            var owner = VehicleCockpitManager.Local.Owner;
            var destructor = new CelestialBodyDestructor(owner, this);
            CelestialBodyDestructorRegistry.Instance.Register(destructor);
        }
        else
        {
            CharacterAttribute.SetValue(receivedValue);
        }
    }

    public void SimulateRemoteDeath()
    {
        CharacterAttribute.SetValue(0.0f);
        // The cause shown may be null if no damage has recorded one.
        PlayerUI.main.ShowDeathUI(LastDeathCause);
    }

    public IEnumerator DelayedNetworkNotification() {
        yield return new WaitUntil(() => MFDUI.ActiveMFDContent == MFDUI.MFDContent.Off);
        
        SimulateRemoteDeath();
    }

    #endregion

    #endregion

    /// <summary>
    /// This stays at DateTime's minimum value until the first damage, so passive healing is not
    /// held back at the start.
    /// </summary>
    private DateTime _lastDamageTime;
    private readonly float _restartHealingDuration = Constants.cHealthAutomaticHealingStartDuration;
    [SerializeField] public bool isInCloneTube = false;

    public bool IsInCloneTube
    {
        get => isInCloneTube;
        set
        {
            isInCloneTube = value;
        }
    }
}
