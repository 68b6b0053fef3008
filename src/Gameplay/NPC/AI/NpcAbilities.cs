/*
 * Defines NPC abilities that keep time on the deterministic tick clock in milliseconds.
 * BaseToggleableAbility moves through activation, an optional cast time, an active stretch and a
 * cooldown, using timestamps checked in Tick. BaseDurationAbility adds a channel Duration and
 * calls OnTicked while casting. On top of these, one ability fires chosen weapons through the
 * NPC's shooter, one pushes stat mods to a target, one adds residual area damage, and one cycles
 * through phases. Each phase of that last ability has its own cone that damages a target inside
 * it, and the cone values are synced over Photon.
 */
using SYSALIN.Game.SpaceObjects.Controllers;
using SYSALIN.Ship.Modules;
using SYSALIN.Space;
using Gameplay.Damage;
using Gameplay.Tags;
using Gameplay.Utilities;
using Photon.Pun;
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.Serialization;

namespace Gameplay.NPC.AI
{
    /// <summary>
    /// Starts each listed weapon when activated, optionally with an overriding shoot sequence or
    /// pattern, and stops them on deactivation. ForceToAutoShoot holds a request for automatic
    /// targeting on the shooter from Initialize until deactivation.
    /// </summary>
    [Serializable]
    public class ActiveShootProjectilesAbility : BaseToggleableAbility, IModifierSource
    {
        /// <summary>
        /// Indices into the shooter's Weapons. Each one is started on activation and stopped on
        /// deactivation.
        /// </summary>
        [FormerlySerializedAs("ShotIndices")] public List<int> WeaponIndices = new List<int> { 0 };
        [SerializeReference]
        public CustomNpcWeaponShootPattern ShootPatternOverride;
        [SerializeReference]
        public CustomNpcWeaponShootSequence ShootSequenceOverride;
        /// <summary>
        /// The weapon the shooter is left selected on after activation, because setting up a
        /// sequence moves CurrentWeaponIndex.
        /// </summary>
        public int WeaponIndex = 0;
        public List<StatMod> ActivationModifiers;
        public bool ForceToAutoShoot = false;
        [NonSerialized]
        public OrbitObject OverridenTarget;
        /// <summary>
        /// Cached in OnAbilityActivated and used by OnAbilityDeactivated, so deactivation relies on
        /// an earlier activation.
        /// </summary>
        public NpcShooter shooter;
        
        /// <summary>
        /// Raised with the spawn position of every projectile from the listed weapons, through
        /// handlers added in Initialize.
        /// </summary>
        public Action<Vector3> OnShotFired;

        public OrbitObject Target
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // A set override wins; otherwise the AI's own target is used.
                return OverridenTarget != null ? OverridenTarget : AI.Target;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Initialize(NpcAI ai, int index)
        {
            base.Initialize(ai, index);
            // Matched by the request with false in OnAbilityDeactivated.
            if(ForceToAutoShoot)
                ControllerOwner.Shooter.RequestToUseAutomaticTargeting(true, this);
            for(int i =0; i< WeaponIndices.Count; i++)
            {
                var weaponIndex = WeaponIndices[i];
                // One handler per listed weapon is added each time Initialize runs.
                ControllerOwner.Shooter.Weapons[weaponIndex].OnWeaponProjectileSpawned +=
    (projectile) =>
    {
        OnShotFired?.Invoke(projectile.Transform.position);
    };
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void OnAbilityActivated()
        {
            base.OnAbilityActivated();
            // Each activation mod is registered with this ability as its source. Deactivation
            // removes them by the same StatMod.
            foreach(var am in ActivationModifiers)
            {
                ControllerOwner.SetupAndRegisterActionMods(am, this, isControllerApplying: true);
            }

            shooter = ControllerOwner.Shooter;
            for(int i =0; i < WeaponIndices.Count; i ++)
            {
                // Aims at the AI's target rather than Target, and passes the ship's current linear
                // velocity.
                var usage = new WeaponFireUsage(new TargetData(AI.Target), AI.Ship.Rigidbody.linearVelocity.ToFloatingPointVec3());
                if (ShootSequenceOverride != null)
                {
                    // The weapon is selected before the override sequence is set up on the
                    // shooter. Without an override, its burst count is reset instead.
                    shooter.CurrentWeaponIndex = WeaponIndices[i];
                    shooter.InitializeAndChangeShootSequence(ShootSequenceOverride);
                }
                else
                    shooter.BurstShotCount[WeaponIndices[i]] = 0;
                shooter.CanShootNextFrame = true;
                shooter.RequestShoot(usage, WeaponIndices[i], 1);
                if (ShootPatternOverride != null)
                {
                    shooter.Weapons[WeaponIndices[i]].SetPatternOverride(ShootPatternOverride);
                }
            }
            // Restores the chosen selection after the loop has moved it through the listed
            // weapons.
            shooter.CurrentWeaponIndex = WeaponIndex;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Tick()
        {
            base.Tick();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void OnAbilityDeactivated()
        {
            // Stops every listed weapon, withdraws auto-targeting and removes the activation mods,
            // all before the base stamps the usage time.
            for(int i = 0; i < WeaponIndices.Count; i ++)
                shooter.StopShooting(WeaponIndices[i]);
            if(ForceToAutoShoot)
                shooter.RequestToUseAutomaticTargeting(false, this);
            foreach (var am in ActivationModifiers)
            {
                ControllerOwner.Stats.RemoveStatCollection(am);
            }
            base.OnAbilityDeactivated();
        }
    }

    /// <summary>
    /// A ability that deals damage and also applies over time modifiers to it's target like slows/dots etc.
    /// </summary>
    [Serializable]
    public class AOEDamageAndStatModifyAbility : DurationAOEStatModifyNpcAbility, IStatCollectionHolder, ITaggable
    {
        /// <summary>
        /// Damage per second. Each call to ApplyAdditionalEffectsToTarget deals one tick's share.
        /// </summary>
        public ModifiableFloat ResidualDamagePerSecond;
        public DamageType DamageType;
        [SerializeField] public CsTag[] csTags;
        public StatTagCollection statCollection;
        public float timeCounter;

        public CsTag[] CsTags => csTags;

        /// <summary>
        /// Falls back to the hull when no caller transform overrides it.
        /// </summary>
        public Transform HolderTransform => OverridenCallerTransform == null ? ControllerOwner.HullParent.transform : OverridenCallerTransform;

        public StatTagCollection Stats { get { return statCollection; } }

        public override void OnEnable()
        {
            base.OnEnable();
            RegisterStats();
        }

        public void RegisterStats()
        {
        }

        public override void ApplyAdditionalEffectsToTarget(OrbitObject candidateTarget)
        {
            // Zero residual damage skips the component lookup altogether.
            if (ResidualDamagePerSecond == 0)
                return;
            var candidateDamageable = candidateTarget.Owner.GetComponent<IDamageable>();

            // Targets without IDamageable, or whose tags fail the IFF check against this ability,
            // take nothing.
            if (candidateDamageable == null || this.AreTypesMisaligned(candidateDamageable, ref ControllerOwner.IffTagsDict))
                return;

            // At 30 per second and a 0.02 s tick, each call deals 0.6. The damage is credited to
            // the NPC's AI, with this ability as source.
            DamageInstance.Instantiate(
                    ResidualDamagePerSecond * DeterministicTickRate.DeltaTime,
                    ControllerOwner.NpcAI, this).ApplyDamageTo(candidateDamageable);
        }
    }

    /// <summary>
    /// Targets the caster itself: the NPC's parent, or the OrbitObject above the overriding caller
    /// transform.
    /// </summary>
    public class ApplyStatModSelfAbility : ApplyStatModTargetAbility
    {
        public override OrbitObject OverridenTarget
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                
                // Logs an error when no caller transform is set, but still falls back to the NPC's
                // parent.
                if(OverridenCallerTransform == null)
                {
                    Debug.LogError("Holder was null for " + this);
                }
                return OverridenCallerTransform == null ? ControllerOwner.Parent : OverridenCallerTransform.GetComponentInParent<OrbitObject>();
            }
        }
    }

    /// <summary>
    /// While casting, pushes every channeled mod to the target's stat receiver on each tick, and
    /// raises TargetStatModified once per mod.
    /// </summary>
    [Serializable]
    public class ApplyStatModTargetAbility : BaseDurationAbility, IDescriptiveModifierSource
    {
        public List<StatMod> ChanneledEffectMods;
        /// <summary>
        /// Compared by IsInRange with the distance between centres minus the target's size.
        /// </summary>
        public float ChanneledEffectRange;

        public virtual OrbitObject OverridenTarget { get; set; }
        public OrbitObject Target
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return OverridenTarget != null ? OverridenTarget : AI.Target;
            }
        }

        public OrbitObject cxx;

        public Action<OrbitObject> TargetStatModified;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void OnEnable()
        {
            base.OnEnable();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void OnAbilityDeactivated()
        {
            base.OnAbilityDeactivated();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void OnAbilityStarted()
        {
            base.OnAbilityStarted();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void OnTicked()
        {
            // Called from BaseDurationAbility.Tick only while casting and off cooldown. Target is
            // resolved again for each mod.
            foreach (var mod in ChanneledEffectMods)
            {
                Target.Owner.GetComponent<IStatReceiver>().ReceiveFromSource(mod);
                TargetStatModified?.Invoke(Target);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool IsInRange()
        {
            if (Target == null)
                return false;
            // Centres 120 apart, target size 30 and range 100 give 90 < 100, so the target is in
            // range.
            return Vector3.Distance(ControllerOwner.Parent.Position, Target.Position) - Target.size < ChanneledEffectRange;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetHeader()
        {
            return abilityName;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetDescription()
        {
            // Builds a multi-line tooltip from the mods, duration, cast time and cooldown. The
            // total lengths come from TotalCooldownSinceCastStart, which is in milliseconds.
            string fullDesc = "Applies Stat mods to: " + Environment.NewLine;
            foreach(var mod in ChanneledEffectMods)
            {
                fullDesc += "[" + mod.DebugName + "]" + Environment.NewLine;
            }
            fullDesc += "For :" + Duration + " seconds" + Environment.NewLine;
            fullDesc += "if iff tags are aligned with the ones of this ability" + Environment.NewLine;
            if (HasCastTime)
            {
                fullDesc += "After wich the ability casts for " + CastTime + " seconds" + Environment.NewLine;
            }
            fullDesc += "Ability has a cooldown of :" + Cooldown.ModifiedValue + " seconds" + Environment.NewLine;
            if (HasCastTime)
            {
                fullDesc += "Total length of ability until cooldown starts is: " + TotalCooldownSinceCastStart;
            }
            if (HasChannelTime)
            {
                fullDesc += "total length of the ability including the channeled part: " + TotalCooldownSinceCastStart;
            }

            return fullDesc;
        }
    }
    /// <summary>
    /// Adds a channel stretch. While Duration is positive, the ability stays active for Duration
    /// seconds after starting, which delays the end of its cooldown by as much. Its remaining time
    /// is kept in the action manager's duration dictionary.
    /// </summary>
    [System.Serializable]
    public abstract class BaseDurationAbility : BaseToggleableAbility
    {
        /// <summary>
        /// The transform the ability acts from in place of the NPC's hull; null uses the hull.
        /// </summary>
        [System.NonSerialized]
        public Transform OverridenCallerTransform;

        /// <summary>
        /// The name the ability is shown under.
        /// </summary>
        public string abilityName;


        /// <summary>
        /// Channel length in seconds; zero or less means no channel.
        /// </summary>
        public ModifiableFloat Duration;

        public bool HasChannelTime { get { return Duration > 0; } }

        /// <summary>
        /// Duration 2.5 gives 2500 ms active. Without channel time the active stretch ends on the
        /// first tick after starting.
        /// </summary>
        public override int ActiveLengthMs => HasChannelTime ? (int)(Duration * 1000) : 0;

        public override int TotalCooldownSinceCastStart
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Cast 1 s, cooldown 5 s and duration 2.5 s give 1000 + 5000 + 2500 = 8500 ms from
                // the start of the cast.
                return HasChannelTime ? base.TotalCooldownSinceCastStart + (int)(Duration * 1000) : base.TotalCooldownSinceCastStart;
            }
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void OnAbilityDeactivated()
        {
            // Drops the channel entry added in StartAbility before the base stamps
            // LastUsageTimestamp.
            if (HasChannelTime)
                ControllerOwner.CayActionManager.AbilityModDurationsDict.Remove(this);

            base.OnAbilityDeactivated();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void StartAbility()
        {
            base.StartAbility();
            // Must follow base.StartAbility, which removes the cast-time entry from the
            // dictionary. Duration 2.5 is stored as 2500.
            if (HasChannelTime)
                ControllerOwner.CayActionManager.AbilityModDurationsDict[this] = Duration * 1000;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public sealed override void Tick()
        {
            base.Tick();
            if (IsOnCooldown == false && IsCasting)
            {
                OnTicked();
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void OnTicked()
        {

        }
    }
    [System.Serializable]
    public abstract class BasePassiveAbility : BaseNpcAbility
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void OnEnable()
        {
            base.OnEnable();
        }
    }

    

    public abstract partial class BaseToggleableAbility : BaseNpcAbility
    {
        /// <summary>
        /// Is this ability casting or active atm.
        /// </summary>
        [NonSerialized]
        public bool IsCasting;
        /// <summary>
        /// Base Cooldown that this ability will have after finishing.
        /// </summary>
        public ModifiableFloat Cooldown;
        /// <summary>
        /// Should the ability initially start on cooldown and sit in the ability bar, instead of starting at 0 cooldown remaining.
        /// </summary>
        public bool StartsOnCooldown;
        /// <summary>
        /// Seconds between activation and the start of the ability; zero or less starts it at once.
        /// </summary>
        public ModifiableFloat CastTime;

        public bool ShowsUIFeedback;

        /// <summary>
        /// Tick-clock milliseconds of the last deactivation; the cooldown is measured from here.
        /// </summary>
        public int LastUsageTimestamp;

        /// <summary>
        /// OnAbilityCastEnd and OnAbilityStart fire from StartAbility and OnAbilityStarted;
        /// OnAbilityEnd fires on deactivation.
        /// </summary>
        public Action<BaseToggleableAbility> OnAbilityCastStart;
        public Action<BaseToggleableAbility> OnAbilityCastEnd;
        public Action<BaseToggleableAbility> OnAbilityStart;
        public Action<BaseToggleableAbility> OnAbilityEnd;

        /// <summary>
        /// Last use at 10000 ms with a total of 6000 ms finishes at 16000.
        /// </summary>
        public int NextCooldownFinishTimestamp { get { return TotalCooldownSinceCastStart + LastUsageTimestamp; } }

        public bool HasCastTime { get { return CastTime > 0; } }

        public bool IsOnCooldown { get { return DeterministicTickRate.ElapsedTimeMilliseconds < NextCooldownFinishTimestamp; } }
        

        /// <summary>
        /// The NPC this ability acts for, found on the AI's object.
        /// </summary>
        public NpcControllerOwner ControllerOwner => NpcControllerOwner.Of(ai);

        /// <summary>
        /// Cast time plus cooldown, each truncated to whole milliseconds: cast 1.5 s and cooldown
        /// 4.25 s give 1500 + 4250 = 5750.
        /// </summary>
        virtual public int TotalCooldownSinceCastStart { get { return HasCastTime ? ((int)(CastTime * 1000) + (int)(Cooldown * 1000)) : ((int)(Cooldown * 1000)); } }


        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void OnEnable()
        {
            base.OnEnable();
           
            // Applies only while the clock is still at zero. With Cooldown 5 and no cast time,
            // LastUsageTimestamp becomes 5000, so IsOnCooldown holds until 10000 ms.
            if(StartsOnCooldown && DeterministicTickRate.ElapsedTimeMilliseconds == 0)
            {
                LastUsageTimestamp = (int)(Cooldown * 1000);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Reset()
        {
            base.Reset();
            // The same start-on-cooldown stamp as in OnEnable, reapplied when the ability is reset
            // at clock zero.
            if (StartsOnCooldown && DeterministicTickRate.ElapsedTimeMilliseconds == 0)
            {
                LastUsageTimestamp = (int)(Cooldown * 1000);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool CanActivateAbility()
        {
            return base.CanActivateAbility() && !IsOnCooldown;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void OnAbilityActivated()
        {
            base.OnAbilityActivated();
            // Without a cast time the ability starts at once. Otherwise it is marked as casting,
            // and Tick starts it once CastTime has passed.
            if(HasCastTime == false)
            {
                StartAbility();
            }
            else
            {
                IsCasting = true;
                castStartedAtMs = DeterministicTickRate.ElapsedTimeMilliseconds;
                // The entry holds CastTime in milliseconds plus the elapsed tick count;
                // StartAbility removes it.
                ControllerOwner.CayActionManager.AbilityModDurationsDict[this] = CastTime * 1000 + DeterministicTickRate.ElapsedTicks;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void OnAbilityDeactivated()
        {
            // From here the full TotalCooldownSinceCastStart must pass again before
            // CanActivateAbility allows another use.
            LastUsageTimestamp = DeterministicTickRate.ElapsedTimeMilliseconds;
            OnAbilityEnd?.Invoke(this);
        }

        /// <summary>
        /// Ends casting and begins the active stretch. It stamps startedAtMs, clears the cast
        /// entry, and then raises OnAbilityCastEnd followed by OnAbilityStarted.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void StartAbility()
        {
            IsStarted = true;
            startedAtMs = DeterministicTickRate.ElapsedTimeMilliseconds;
            IsCasting = false;
            ControllerOwner.CayActionManager.AbilityModDurationsDict.Remove(this);
            OnAbilityCastEnd?.Invoke(this);
            OnAbilityStarted();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void OnAbilityStarted()
        {
            OnAbilityStart?.Invoke(this);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Tick()
        {
            // Being on cooldown cancels a cast in progress.
            if(IsOnCooldown)
            {
                IsCasting = false;
            }
            int now = DeterministicTickRate.ElapsedTimeMilliseconds;
            // A cast begun at 4000 ms with CastTime 1.5 starts on the first tick at or after 5500
            // ms.
            if (IsCasting && now >= castStartedAtMs + (int)(CastTime * 1000))
            {
                StartAbility();
            }
            else if (IsActive && IsStarted && !IsCasting && now >= startedAtMs + ActiveLengthMs)
            {
                DeactivateAbility();
            }
        }
    }

    /// <summary>
    /// Settings for one phase of the cone ability: the cone's shape and timing, plus the mods the
    /// casting NPC carries while the phase runs.
    /// </summary>
    [Serializable]
    public class PhaseDrivenConeData : NpcAbilityPhaseData, IModifierSource
    {
        public DamageConeData ConeData;

        /// <summary>
        /// Mods the casting NPC carries while this phase runs.
        /// </summary>
        public List<StatMod> PhaseMods = new List<StatMod>();

        public PhaseDrivenConeData()
        {
            // Created here so that every new phase has cone data.
            ConeData = new DamageConeData();
        }

        /// <summary>
        /// The phase begins: the NPC of the AI takes on the phase's mods.
        /// </summary>
        public void ApplyPhaseChangeOnTarget(NpcAI target)
        {
            StatTagCollection stats = NpcControllerOwner.Of(target)?.Stats;
            // With no controller or no mods, nothing is applied.
            if (stats == null || PhaseMods == null)
            {
                return;
            }
            foreach (StatMod mod in PhaseMods)
            {
                // Each mod is tagged with this phase as its source, so InversePhaseChangeOnTarget
                // can remove them all by source.
                mod.SetSource(this);
                stats.ApplyModifier(mod);
            }
        }

        /// <summary>
        /// The phase ends: the mods it gave the NPC are taken back.
        /// </summary>
        public void InversePhaseChangeOnTarget(NpcAI target)
        {
            NpcControllerOwner.Of(target)?.Stats?.RemoveModifier(this);
        }
    }
    /// <summary>
    /// Cycles through phases, each with its own instanced cone. The current cone is repositioned
    /// and evaluated against the target every 100 ms, and instant damage is dealt when a phase
    /// begins. On the passive tick it switches between showing the cone and a delayed ghost of it.
    /// Only the cone being cast is sent with its real values over Photon.
    /// </summary>
    [Serializable]
    public class DamageConeNpcAbility : BaseDurationAbility, IPhaseDrivenNpcAbility<PhaseDrivenConeData>, IDescriptiveModifierSource, IStatCollectionHolder, ITaggable
    {
        public ModifiableFloat InstantDamage;
        public ModifiableFloat ResidualDamage;
        public DamageType DamageType;
        public float ConeHeight;

        public List<StatMod> ResidualAreaMods;


        [SerializeField]
        public List<PhaseDrivenConeData> phaseDrivenConeDatas;

        /// <summary>
        /// One live cone per phase, resized to match PhasesData on activation and indexed by phase
        /// number.
        /// </summary>
        [NonSerialized]
        public List<DamageConeData> InstancedCones;
        /// <summary>
        /// The cone evaluated on the last damage tick; WriteData sends real values only for it.
        /// </summary>
        [NonSerialized]
        public DamageConeData ConeBeingCastedData;
        /// <summary>
        /// The model whose parent's space the cast direction is measured in.
        /// </summary>
        public Transform ModelsParent;

        public OrbitObject Target { get { return AI.Target; } }
        public DataNetworkedPhase phaseData;
        public List<PhaseDrivenConeData> PhasesData { get { return phaseDrivenConeDatas; } }

        [SerializeField] public CsTag[] csTags;
        public CsTag[] CsTags => csTags;
        public StatTagCollection statCollection;

        /// <summary>
        /// Holds a DamageTakenMod scalar built from ResidualDamage. PassiveTick scales
        /// InstantDamage by it and checks its Mod to choose between the ghost and the cone.
        /// </summary>
        public StatTagCollection residualDamageStatCollection;

        public Transform HolderTransform => ControllerOwner.HullParent.transform;

        public StatTagCollection Stats { get { return statCollection; } }

        public float timeCounter;

        /// <summary>
        /// Set when an evaluation finds the target inside a cone; cleared near the start of each
        /// PassiveTick.
        /// </summary>
        public bool targetIsStatModified;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Initialize(NpcAI ai, int index)
        {
            base.Initialize(ai, index);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void OnEnable()
        {
            base.OnEnable();
            RegisterStats();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RegisterStats()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void OnAbilityActivated()
        {
            base.OnAbilityActivated();
            InstancedCones ??= new List<DamageConeData>();
            // Grows or shrinks the list to one cone per phase and keeps existing cones. Two cones
            // and three phases add one; four cones remove the last one.
            if (InstancedCones.Count != PhasesData.Count)
            {
                int diff = PhasesData.Count - InstancedCones.Count;
                if (diff > 0)
                {
                    for (int i = 0; i < diff; i++)
                    {
                        InstancedCones.Add(new DamageConeData());
                    }
                }
                else if (diff < 0)
                {
                    for (int i = 0; i < Mathf.Abs(diff); i++)
                    {
                        InstancedCones.RemoveAt(InstancedCones.Count - 1);
                    }
                }
            }

            // Every residual mod goes into every cone's area collection, which is created on first
            // use.
            foreach (var mod in ResidualAreaMods)
            {
                foreach(var cone in InstancedCones)
                {
                    cone.residualAreaCollection ??= new StatTagCollection(this);
                    cone.residualAreaCollection.RegisterToStats(mod);
                }
            }
            residualDamageStatCollection ??= new StatTagCollection(this);
            // The collection is cleared and refilled only when ResidualDamage is positive;
            // otherwise its previous contents remain.
            if (ResidualDamage > 0)
            {
                residualDamageStatCollection.ClearCollection();
                var Instance = StatMod.CreateInstance<ScalarStatMod>();
                Instance.Target = StatType.DamageTakenMod;
                var copy = ScalarAbilityReference.CreateWithReference(ResidualDamage, Instance);
                Instance.AbilityReference = copy;
                residualDamageStatCollection.RegisterToStats(Instance);
            }
            // Created once, with the phase count at the first activation.
            phaseData ??= new DataNetworkedPhase(phaseDrivenConeDatas.Count);
            
            if (phaseDrivenConeDatas != null)
            {
                for (int i = 0; i < phaseDrivenConeDatas.Count; i++)
                {
                    // Each mod of phase i goes through ClearAbility(this) and is registered on
                    // cone i, so cone i carries phase i's mods.
                    var forDataList = phaseDrivenConeDatas[i].ConeData.statMods;
                    foreach (var forData in forDataList)
                    {
                        forData.ClearAbility(this);
                        InstancedCones[i].statCollection.RegisterToStats(forData);
                    }
                }
            }
            InstantDamage.AbilityReference = InstantDamage.ClearAbility(this);
            foreach(var cone in InstancedCones)
            {
                // Without residual area mods the loop above makes no collection; ReadData and
                // WriteData use it.
                cone.residualAreaCollection ??= new StatTagCollection(this);
                // Every cone gets the same instant damage and damage type.
                foreach (var rad in phaseDrivenConeDatas)
                {
                    cone.InstantDamage = InstantDamage;
                    cone.DamageType = DamageType;
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public PhaseDrivenConeData GetCurrentPhaseData()
        {
            // Indexes with the stored phase, which PassiveTick wraps back to 0 past the last
            // phase.
            return phaseDrivenConeDatas[phaseData.CurrentPhase];
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void OnAbilityStarted()
        {
            // On start, applies the current phase's mods to the NPC and deals the phase's instant
            // damage if the target is in its cone.
            base.OnAbilityStarted();
            GetCurrentPhaseData().ApplyPhaseChangeOnTarget(AI);
            OnDamagePhase(phaseData.CurrentPhase);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void OnDisable()
        {
            // Hides each phase's cone mesh before the base disables the ability.
            for (int i =0; i< PhasesData.Count;i++)
            {
                InstancedCones[i].ChangeMeshState(false);
            }
            base.OnDisable();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void PassiveTick()
        {
            var phaseData = this.phaseData;
            // Applies to the current phase's cone stats whichever mod the cone data marks active
            // for the time since the last phase change.
            StatMod mod = phaseDrivenConeDatas[phaseData.CurrentPhase].ConeData.GetActiveMod(phaseData.TimeSinceLastChange);

            if (mod != null && InstancedCones != null)
            {
                mod.Apply(InstancedCones[phaseData.CurrentPhase].statCollection);
            }

            // On a phase change, the ending phase's NPC mods are undone, the phase steps forward
            // and wraps to 0, and the next change is scheduled.
            if (DeterministicTickRate.ElapsedTimeMilliseconds >= phaseData.NextPhaseChange)
            {
                GetCurrentPhaseData().InversePhaseChangeOnTarget(AI);
                phaseData.CurrentPhase++;
                if (phaseData.CurrentPhase >= phaseDrivenConeDatas.Count)
                {
                    phaseData.CurrentPhase = 0;
                }
                // The delay is the new cone's DamageAngle times 1000 ms, so 1.5 adds 1500.
                phaseData.NextPhaseChange +=
                    (int)(InstancedCones[phaseData.CurrentPhase].statCollection.DamageAngle * 1000.0f);

                OnDamagePhase(phaseData.CurrentPhase);
            }

            var normalizedDirectionConeBeingCasted = Vector3.zero;
            var candidateDamageable = AI.Target?.Owner.GetComponent<IDamageable>();
            targetIsStatModified = false;
            // A target that fails the IFF check is dropped from the AI.
            if (candidateDamageable != null && this.AreTypesMisaligned(candidateDamageable, ref ControllerOwner.IffTagsDict))
                AI.Target = null;
            if (Target != null)
            {
                // Expressed in the space of the models' parent and normalized; it stays zero when
                // there is no target.
                var direction = Target.Position - ControllerOwner.Parent.Position;
                normalizedDirectionConeBeingCasted = ModelsParent.parent.InverseTransformDirection(direction).normalized;
            }

            var coneAngle = InstancedCones[phaseData.CurrentPhase].statCollection.DamageAngle;
            // Cosine of half the clamped angle: 60 degrees gives cos 30 = 0.866.
            var radius = GetConeBaseRadius(coneAngle);
            // Damage evaluation runs at most once per 100 ms of the tick clock.
            if (DeterministicTickRate.ElapsedTimeMilliseconds >= phaseData.NextTick)
            {
                // Instant damage scaled by the DamageTakenMod built from ResidualDamage.
                var instantDamage = residualDamageStatCollection.DamageTakenMod.Apply(InstantDamage);

                InstancedCones[phaseData.CurrentPhase].UpdatePositionData(ControllerOwner.Parent.Position, radius, AI.MovementController.Forward);

                InstancedCones[phaseData.CurrentPhase].InstantDamage = instantDamage;
                ConeBeingCastedData = InstancedCones[phaseData.CurrentPhase];
                
                // Called with applyDamage false, so it only records whether the target is in the
                // cone.
                EvaluateResidualDamageTarget(InstancedCones[phaseData.CurrentPhase], false);

                phaseData.NextTick = DeterministicTickRate.ElapsedTimeMilliseconds + 100;

            }
            var ShowCone = true;
            // Without a target the controller's targeting action is cleared, and the cone is shown
            // normally.
            if (Target == null)
            {
                ControllerOwner.ClearTargetingAction();
                
            }
            else
            {

                // A ghost replaces the cone only when the residual DamageTakenMod is positive.
                if (residualDamageStatCollection.DamageTakenMod.Mod > 0)
                {
                    bool visibleTarget = true;
                    if (!Target.IsVis(ControllerOwner.Faction.ObscuredTargetDetectionPower))
                        visibleTarget = false;
                    if (phaseData.PhasesLagged > 0 && visibleTarget == true)
                    {
                        // Time is counted from the start of the current phase, plus the lagged
                        // phases and TimeLag. With NextPhaseChange 10000, coneAngle 2, one lagged
                        // phase and a lag of 50: 10000 - 2000 + 2000 + 50 = 10050.
                        var atTime = phaseData.NextPhaseChange - coneAngle * 1000 + (coneAngle * 1000) * phaseData.PhasesLagged + phaseData.TimeLag;
                        ControllerOwner.PassiveVisualizer.ShowGhostForTime(AI, normalizedDirectionConeBeingCasted, atTime);
                        ShowCone = false;
                    }
                    else visibleTarget = false;

                    // Reached for a hidden target, and also for a visible one with no lagged
                    // phases, because the else above clears visibleTarget. The ghost then lasts
                    // until NextPhaseChange.
                    if (visibleTarget == false)
                    {
                        var atTime = phaseData.NextPhaseChange;
                        ControllerOwner.PassiveVisualizer.ShowGhostForTime(AI, normalizedDirectionConeBeingCasted, atTime);
                        ShowCone = false;
                    }
                }

            }
            if (ShowCone == true)
            {
                InstancedCones[phaseData.CurrentPhase].UpdatePositionDataPassive(ControllerOwner.Parent.Position, radius, AI.MovementController.Forward);
            }

            // Running total of tick time in seconds.
            timeCounter += DeterministicTickRate.DeltaTime;
        }
        /// <summary>
        /// A damage phase has begun: its cone deals its instant damage to the target inside it.
        /// </summary>
        public void OnDamagePhase(int phaseIndex)
        {
            // Skips a phase index that has no instanced cone, such as before the list is built.
            if (InstancedCones == null || phaseIndex < 0 || phaseIndex >= InstancedCones.Count)
            {
                return;
            }

            EvaluateInstantDamageTarget(InstancedCones[phaseIndex]);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void EvaluateInstantDamageTarget(DamageConeData coneData)
        {
            // Tests the cone's stored directionToTarget against its ConeAngle and applies the
            // cone's instant damage on a hit.
            if (Target != null && IsTargetInCone(coneData.directionToTarget, coneData.ConeData.ConeAngle))
            {
                DamageInstance.Instantiate(coneData.InstantDamage, ControllerOwner.NpcAI, this).ApplyDamageTo(Target.Owner.GetComponent<IDamageable>());
                targetIsStatModified = true;
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool EvaluateResidualDamageTarget(DamageConeData coneData, bool applyDamage)
        {
            bool targetIsInCone = false;

            if (Target != null && IsTargetInCone(coneData.directionToTarget, coneData.ConeData.ConeAngle))
            {
                // Residual damage is per second, so it is scaled by one tick's delta.
                if (applyDamage)
                    DamageInstance.Instantiate(coneData.ResidualTickDamage * DeterministicTickRate.DeltaTime, ControllerOwner.NpcAI, this).ApplyDamageTo(Target.Owner.GetComponent<IDamageable>());

                targetIsInCone = true;
                targetIsStatModified = true;
            }

            return targetIsInCone;
        }

        /// <summary>
        /// Evaluate if the target is in a defined cone around the forward axis
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool IsTargetInCone(Vector3 normalizedDirectionConeBeingCasted, float coneAngle)
        {
            // The angle is clamped to 0..90 and compared with the local +Z axis. A 60 degree cone
            // gives cos 30 = 0.866, so a dot of 0.9 is inside and 0.8 is not.
            float clampedConeAngle = Mathf.Clamp(coneAngle, 0, 90);
            var cosHalfConeAngle = Mathf.Cos(clampedConeAngle * Mathf.Deg2Rad * 0.5f);
            var dot = Vector3.Dot(normalizedDirectionConeBeingCasted, Vector3.forward);
            return dot > cosHalfConeAngle;
        }

        /// <summary>
        /// Gets the radius of the cone from a certain angle.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public float GetConeBaseRadius(float angle)
        {
            // Cosine of half the clamped angle: 0 gives 1 and 90 gives about 0.707, so a wider
            // cone gives a smaller value.
            float clampedAngle = Mathf.Clamp(angle, 0, 90);
            var degToRad = Mathf.Deg2Rad;
            return Mathf.Cos(clampedAngle * degToRad * 0.5f);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void WriteData(PhotonStream stream, PhotonMessageInfo info)
        {
            base.WriteData(stream, info);
            // Writes the phase and then three values per phase. ReadData reads them in the same
            // order, so both ends must have the same phase count.
            stream.SendNext(phaseData.CurrentPhase);
            for (int i = 0; i < phaseDrivenConeDatas.Count; i++)
            {
                DamageConeData forData = InstancedCones[i];

                // Only the cone being cast sends its real values. The others send zeros and an
                // empty ModifiableFloat, so the layout stays fixed.
                if (forData == ConeBeingCastedData)
                {
                    stream.SendNext(forData.ResidualTickDamage);
                    stream.SendNext(forData.InstantDamage);
                    stream.ToStream(forData.residualAreaCollection.ModifyDamageDealt, info);
                }
                else
                {
                    stream.SendNext(0.0f);
                    stream.SendNext(0.0f);
                    stream.ToStream(new ModifiableFloat(), info);

                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void ReadData(PhotonStream stream, PhotonMessageInfo info)
        {
            base.ReadData(stream, info);
            // Overwrites every cone's values with what was received, including the zeros sent for
            // idle cones.
            phaseData.CurrentPhase = (int)stream.ReceiveNext();
            for (int i = 0; i < phaseDrivenConeDatas.Count; i++)
            {
                var forData = InstancedCones[i];
                forData.ResidualTickDamage = (float)stream.ReceiveNext();
                forData.InstantDamage = (float)stream.ReceiveNext();
                // Relies on residualAreaCollection, which activation creates for every cone.
                forData.residualAreaCollection.ModifyDamageDealt = stream.FromStreamOdin<ModifiableFloat>(info, out _);
            }
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetHeader()
        {
            return abilityName;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetDescription()
        {
            // Builds a tooltip in which Duration and CastTime appear in seconds and the total
            // length in milliseconds.
            string fullDesc = "Active Ability: " + Environment.NewLine;
            fullDesc += "Deals " + InstantDamage + " upon activation of damage type: " + DamageType + Environment.NewLine;
            fullDesc += "Creates a Damage cone for: " + Duration + " seconds" + Environment.NewLine;
            foreach (var phase in phaseDrivenConeDatas)
            {
                fullDesc += "Phase Cone of size: "+ phase.ConeData.ConeAngle +" for "+phase.ConeData.PhaseChangeTime+" seconds" + Environment.NewLine;
            }
            fullDesc += "Damage done per second in area: " + ResidualDamage + " Damage type: " + DamageType + Environment.NewLine;
            
            if(ResidualAreaMods.Count > 0)
            {
                fullDesc += "And modifies enemies in the area with stat mods" + Environment.NewLine;
                foreach (var mod in ResidualAreaMods)
                {
                    fullDesc += "[" + mod.DebugName + "]" + Environment.NewLine;
                }
            }
            if (HasCastTime)
            {
                fullDesc += "After casting for " + CastTime + " seconds" + Environment.NewLine;
            }
            fullDesc += "Ability has a cooldown of :" + Cooldown.ModifiedValue + " seconds" + Environment.NewLine;
            if (HasCastTime)
            {
                fullDesc += "Total length of ability until cooldown starts is: " + TotalCooldownSinceCastStart;
            }
            

            return fullDesc;
        }
    }

    /// <summary>
    /// Phase data that holds cylinder damage settings.
    /// </summary>
    [Serializable]
    public class PhaseDrivenCylinderData : NpcAbilityPhaseData
    {
        public DamageCylinderData CylinderData;
    }
}
