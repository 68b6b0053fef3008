/*
 * Runs the state machine of one enhancement and keeps its stat modifiers in step with that state.
 * Activators call RequestStateChange or TryRequestChange, which compute a duration multiplier,
 * send telemetry and go through SetState. SetState stores the state, picks modifiers from the
 * EnhancementEffectAsset, applies them to every holder in StatTargets and sets the timers. Update
 * runs only where this client owns the object or no room is joined; it moves Active to Cooldown,
 * Failed to Inactive and Cooldown to Inactive once their end times pass. Views follow changes
 * through Register or StateChanged, and CurrentState is sent over Photon in WriteData and
 * ReadData.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using SYSALIN.Client.Ship.Interactions;
using Code.Utilities;
using Code.Utilities.Attributes;
using Gameplay.Tags;
using Gameplay.Utilities;
using Photon.Pun;
using Photon.Realtime;
using Client.Player.Interactions;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Serialization;
using SYSALIN.Client.Player.Interactions;
using IReadOnlyCollection = System.Collections.Generic.IReadOnlyCollection<Gameplay.Utilities.IStatCollectionHolder>;



namespace Gameplay.Enhancements
{
    public partial class Enhancement : MonoBehaviourPunSync, IDescriptiveModifierSource, IModifierSource, IContextInfoItem, ITaggable
    {
        /// <summary>
        /// Scale applied to every activation duration; at 1 it leaves durations unchanged.
        /// </summary>
        public const float DEFAULT_DURATION_MUL = 1;

        public class ChangeResponsiveEnhancementState : ChangeResponsive<EnhancementState>
        {
            /// <summary>
            /// Marks a move to Implosion or Overloaded as forced, whatever the old value was; for
            /// any other new value the validator returns false.
            /// </summary>
            public override Func<EnhancementState, EnhancementState, bool> ForceChangeValidator =>
                (oldVal, newVal) => newVal == EnhancementState.Implosion ||
                                    newVal == EnhancementState.Overloaded;
            
            public override byte[] GetBytes()
            {
                return BitConverter.GetBytes((byte)Value);
            }

            /// <summary>
            /// Reads only bytes[0], so an empty array throws IndexOutOfRangeException.
            /// </summary>
            public override void SetFromBytes(byte[] bytes)
            {
                Value = (EnhancementState)bytes[0];
            }

            /// <summary>
            /// The enhancement whose state this is.
            /// </summary>
            public Enhancement root;

            /// <summary>
            /// Forwards to the base OnChange handlers, so adding a handler here is the same as
            /// subscribing to OnChange.
            /// </summary>
            public event Action<EnhancementState> Changed
            {
                add => OnChange += value;
                remove => OnChange -= value;
            }

            /// <summary>
            /// Lets a state object stand where an EnhancementState is expected; a null object reads
            /// as the enum's zero value.
            /// </summary>
            public static implicit operator EnhancementState(ChangeResponsiveEnhancementState state) => state != null ? state.Value : default;

            public void WritePun(PhotonStream stream, bool requestFullSync = false)
            {
                // The value is sent boxed as an int, matching the int unboxing in ReadPun.
                stream.SendNext((int)Value);
            }

            public void ReadPun(PhotonStream stream, double sendTime)
            {
                Value = (EnhancementState)(int)stream.ReceiveNext();
            }

            public string GetDescription() => Value.ToString();
        }
        
        
        /// <summary>
        /// Created in Awake; any code that reads it or registers on it before then finds null.
        /// </summary>
        public ChangeResponsiveEnhancementState CurrentState;
        public ChangeResponsiveBool IsActive;
        [SerializeField] Client.Player.Interactions.ContextInfo contextInfo;

        /// <summary>
        /// When set, StatTargets yields only RootStatCollectionHolder and ignores targets.
        /// </summary>
        [SerializeField] bool useRootTarget;
        [SerializeField]
        [RequireInterface(typeof(IStatCollectionHolder))]
        internal List<Component> targets;
        public EnhancementEffectAsset AppliedEnhancementEffect;
        [SerializeField] ClickerInteractable Interactable;

        /// <summary>
        /// Same subscription as Register with CurrentState, but without the member-name check.
        /// </summary>
        public event Action<EnhancementState> StateChanged
        {
            add => CurrentState.Changed += value;
            remove => CurrentState.Changed -= value;
        }

        /// <summary>
        /// Adds a listener's handler to the changes of the named member; only CurrentState can be
        /// followed.
        /// </summary>
        public void Register(object listener, Action<EnhancementState> onChange, string memberName)
        {
            // The listener argument is not stored, so Unregister matches on the delegate alone.
            if (memberName == nameof(CurrentState))
            {
                CurrentState.Changed += onChange;
            }
            else
            {
                Debug.LogError($"{name}: {memberName} cannot be followed; only {nameof(CurrentState)} can.");
            }
        }

        /// <summary>
        /// Removes a handler added with Register; a handler that was never added changes nothing.
        /// </summary>
        public void Unregister(object listener, Action<EnhancementState> onChange, string memberName)
        {
            // Any other member name is ignored here, whereas Register logs an error for it.
            if (memberName == nameof(CurrentState))
            {
                CurrentState.Changed -= onChange;
            }
        }

        #region Events
        [SerializeField] UnityEvent onActivated;
        [SerializeField] UnityEvent onFailedActivation;
        [SerializeField] UnityEvent onInactive;
        [SerializeField] UnityEvent onDisabled;
        [SerializeField] UnityEvent onCoolingDown;
        /// <summary>
        /// Null when no ContextInfo component is assigned.
        /// </summary>
        public ContextInfoViewModel ContextInfo => contextInfo != null ? contextInfo.GetViewModel() : null;
        public UnityEvent OnActivated => onActivated;
        public UnityEvent OnInactive => onInactive;
        public UnityEvent OnDisabled => onDisabled;
        public UnityEvent OnCoolingDown => onCoolingDown;
        public EnhancementState State => CurrentState;
        public CsTag[] CsTags => csTags;
        [SerializeField]
        private CsTag[] csTags;

        #endregion

        #region Timings
        /// <summary>
        /// Remaining seconds as a float, measured against whole-second end times: with Time.time at
        /// 12.4 and an end of 27 this gives 14.6. After a SetState with skipTimerSettings the end
        /// is -1, so the result is negative; DurationTimeDisplayer clamps it to 0.
        /// </summary>
        public float GetActivationTimeLeft => _activationEndTime - Time.time;
        public float GetCooldownTimeLeft => _cooldownEndTime - Time.time;

        public float GetFailureTimeLeft => _failureEndTime - Time.time;

        public int GetTimeStamp => _activationStartTime;

        /// <summary>
        /// Timer fields hold whole seconds of Time.time, truncated by the int casts in the
        /// Set*Timer methods; -1 marks a cleared timer.
        /// </summary>
        public int _activationStartTime;
        public int _activationEndTime;
        public int _cooldownStartTime;
        public int _cooldownEndTime;

        public int _failureStartTime;
        public int _failureEndTime;

        /// <summary>
        /// Grade and duration multiplier from the last SetState, reused by SetPowered's telemetry
        /// and by views that pick a tier.
        /// </summary>
        public float _lastActivationGrade;
        public float _lastDurationMultiplier;
        #endregion
        
        

        /// <summary>
        /// Evaluated lazily on each enumeration, so changes to targets or to the hierarchy show up
        /// on the next pass. With useRootTarget it yields RootStatCollectionHolder even when that
        /// is null.
        /// </summary>
        public IEnumerable<IStatCollectionHolder> StatTargets
        {
            get
            {
                if (useRootTarget)
                {
                    yield return RootStatCollectionHolder;
                    yield break;
                }

                foreach (var component in targets)
                {
                    if (component.TryGetComponent(out IStatCollectionHolder statCollectionHolder))
                    {
                        yield return statCollectionHolder;
                    }
                }
            }
        }

        /// <summary>
        /// The stat holder at the root of this enhancement's object (its ship or station).
        /// </summary>
        public IStatCollectionHolder RootStatCollectionHolder => transform.root.GetComponentInChildren<IStatCollectionHolder>(true);

        public Transform InteractableTransform => Interactable.transform;
        #region Unity methods
        /// <summary>
        /// Must run before any component registers on CurrentState, because the state object is
        /// created here.
        /// </summary>
        public void Awake()
        {
            CurrentState = new ChangeResponsiveEnhancementState()
            {
                root = this
            };
            AppliedEnhancementEffect?.SetModSource(this);
        }

        /// <summary>
        /// No failure timer is set here. _failureEndTime is therefore 0, or -1 after a
        /// skipped-timer SetState, so the owner's next Update can move each of these Failed values
        /// on to Inactive straight away.
        /// </summary>
        public IEnumerator Start()
        {
            CurrentState.Value = EnhancementState.Failed;
            yield return new WaitForSeconds(.75f);
            
            CurrentState.Value = EnhancementState.Failed;
            
        }

        /// <summary>
        /// Non-owners inside a room receive the state through ReadData instead. The branches are
        /// tried in the order Active, Failed, Cooldown, and at most one transition happens per
        /// frame, so going from Active to Cooldown to Inactive takes at least two frames.
        /// </summary>
        public void Update()
        {
            if (PhotonNetwork.InRoom && !photonView.IsMine)
                return;
            
            var state = CurrentState.Value;

            if (state.HasFlagDebug(EnhancementState.Active))
            {
                if (Time.time < _activationEndTime)
                    return;
                // Swaps Active for Cooldown while keeping any other flags, starts the cooldown
                // timer, and clears this enhancement's modifiers by passing null.
                CurrentState.Value = state.RemoveState(EnhancementState.Active).AddState(EnhancementState.Cooldown);
                SetCooldownTimer();
                StatsUtils.SetEnhancementStateModifiers(this, StatTargets, null);
                return;
            }
            if (state.HasFlagDebug(EnhancementState.Failed))
            {
                if (Time.time < _failureEndTime)
                    return;
                // The OR keeps the other flags only briefly: SetState then overwrites the value
                // with plain Inactive, removes the modifiers and resets every timer to -1.
                CurrentState.Value = state | EnhancementState.Inactive;
                SetState(EnhancementState.Inactive, 1f, 1f, skipTimerSettings: true);
                return;
            }
            if (state.HasFlagDebug(EnhancementState.Cooldown))
            {
                if (Time.time < _cooldownEndTime)
                    return;
                // Modifiers are not touched here; they were already cleared when Active ended.
                CurrentState.Value = state.RemoveState(EnhancementState.Cooldown).AddState(EnhancementState.Inactive);
                return;
            }
        }

        /// <summary>
        /// Powering on matters only while Disabled is set: it swaps Disabled for Inactive and
        /// raises onInactive. Powering off, from any state, sends telemetry with the last grade and
        /// multiplier, sets Disabled plus Inactive and raises onDisabled. Modifiers and timers are
        /// not touched on either path.
        /// </summary>
        public void SetPowered(bool isPowered)
        {
            if (isPowered)
            {
                var state = CurrentState.Value;
                if (!state.HasFlag(EnhancementState.Disabled))
                {
                    return;
                }

                CurrentState.Value = state.RemoveState(EnhancementState.Disabled).AddState(EnhancementState.Inactive);
                onInactive.Invoke();
                return;
            }

            var oldState = CurrentState.Value;
            SendTelemetry(oldState, EnhancementState.Disabled, _lastActivationGrade, _lastDurationMultiplier);
            CurrentState.Value = EnhancementState.Disabled.AddState(EnhancementState.Inactive);
            onDisabled.Invoke();
        }
        #endregion

        #region State engine
        /// <summary>
        /// Takes ownership first. When HasFlagDebug finds Active, the multiplier is the local
        /// duration divided by the base duration, which reduces to the DurationMultiplier stat:
        /// ActiveDuration 20 with a stat of 1.5 gives 30 / 20 = 1.5. With ActiveDuration 0 the
        /// float division yields NaN. Telemetry records the old State before SetState replaces it.
        /// </summary>
        public void RequestStateChange(EnhancementState newState, float grade)
        {
            this.EnsureOwnership();

            var durationMultiplier = 1f;
            if (newState.HasFlagDebug(EnhancementState.Active))
            {
                var activationDuration = LocalActivationDurationWithoutJitter();
                durationMultiplier = activationDuration / AppliedEnhancementEffect.ActiveDuration;
            }
            SendTelemetry(State, newState, grade, durationMultiplier);
            SetState(newState, grade, durationMultiplier);
        }

        /// <summary>
        /// Acts only when IsActive already equals newVal. True starts Active at grade 1, false sets
        /// Failed at grade 1, and both return true; otherwise nothing changes and the method
        /// returns false.
        /// </summary>
        public bool TryRequestChange(bool oldVal, bool newVal)
        {
            if (IsActive == newVal)
            {
                this.EnsureOwnership();
                if (newVal)
                {
                    var activationDuration = LocalActivationDurationWithoutJitter();
                    var durationMultiplier = activationDuration / AppliedEnhancementEffect.ActiveDuration;
                    SendTelemetry(EnhancementState.Inactive, EnhancementState.Active, 1f, durationMultiplier);
                    SetState(EnhancementState.Active, 1f, durationMultiplier);
                }
                else
                {
                    SendTelemetry(EnhancementState.Active, EnhancementState.Failed, 1f, 1f);
                    SetState(EnhancementState.Failed, 1f, 1f);
                }

                return true;
            }
            return false;
        }

        [PunRPC] public void StateChangePun(EnhancementState newState, float activationGrade, float durationMultiplier)
        {
            // Remote callers send the grade on a 0 to 255 scale, and dividing by byte.MaxValue
            // restores 0 to 1: 255 becomes 1 and 51 becomes 0.2. Unlike RequestStateChange, this
            // sends no telemetry and takes no ownership.
            activationGrade /= byte.MaxValue;

            SetState(newState, activationGrade, durationMultiplier);
        }

        public void SetState(EnhancementState newState, float grade, float durationMultiplier, bool skipTimerSettings = false)
        {
            CurrentState.Value = newState;
            _lastActivationGrade = grade;
            _lastDurationMultiplier = durationMultiplier;

            var modifiers = AppliedEnhancementEffect.SelectModifiers(newState, grade);
            // Any state carrying Inactive, Cooldown or Failed ends up with no modifiers, whatever
            // SelectModifiers returned. The exemption covers only values exactly equal to
            // Implosion or Overloaded.
            if (newState != EnhancementState.Implosion && newState != EnhancementState.Overloaded)
            {
                if ((newState & EnhancementState.Inactive) > 0 ||
                    (newState & EnhancementState.Cooldown) > 0 ||
                    (newState & EnhancementState.Failed) > 0)
                {
                    modifiers = null;
                }
            }

            StatsUtils.SetEnhancementStateModifiers(this, StatTargets, modifiers);

            // Every SetState that does not skip timers restarts the activation timer, even for
            // Failed or Inactive. It also clears the cooldown and failure start times, while their
            // end times stay until they are overwritten.
            if (!skipTimerSettings)
            {
                SetActivationTimer();
                _cooldownStartTime = -1;
                _failureStartTime = -1;
                // A failure lasts its own time before Update lets the module be used again.
                if (newState.HasFlag(EnhancementState.Failed))
                    SetFailureTimer();
            }
            else
            {
                // Every start and end time becomes -1, so any of Update's end-time checks against
                // them passes at once.
                _activationStartTime = _activationEndTime = _cooldownStartTime = _cooldownEndTime = _failureStartTime = _failureEndTime = -1;
            }
        }

        /// <summary>
        /// Duration without random jitter: ActiveDuration 20 with a DurationMultiplier stat of 1.5
        /// gives 30.
        /// </summary>
        public float LocalActivationDurationWithoutJitter()
        {
            return AppliedEnhancementEffect.ActiveDuration *  StatTargets.GetFloatStat(ModifiableEnhancementStat.DurationMultiplier) * DEFAULT_DURATION_MUL;
        }
        /// <summary>
        /// Start is truncated to whole seconds, and the end is the start plus the jittered duration
        /// times the stat, truncated again. For example, Time.time 12.7, duration 9.6 and stat 1.5
        /// give a start of 12 and an end of (int)26.4, which is 26. With onlyImprovingTier, an
        /// earlier end is replaced by the previous one, so the time left never shrinks.
        /// </summary>
        public void SetActivationTimer(bool onlyImprovingTier = false)
        {
            var previousEndTime = _activationEndTime;


            _activationStartTime = (int)Time.time;
             var activationDuration = AppliedEnhancementEffect.GetJitteredDuration() * DEFAULT_DURATION_MUL;
            activationDuration *= StatTargets.GetFloatStat(ModifiableEnhancementStat.DurationMultiplier);
            _activationEndTime = (int)(_activationStartTime + activationDuration);
            if (onlyImprovingTier && _activationEndTime < previousEndTime)
                _activationEndTime = previousEndTime;
        }

        public void SendTelemetry(EnhancementState previousState, EnhancementState nextState, float grade, float durationMultiplier)
        {
            // The tier number is the success index plus one, so it is at least 1, since
            // GetSuccessIndexOfGrade returns 0 when nothing matches.
            var tierNumber = AppliedEnhancementEffect.GetSuccessIndexOfGrade(grade) + 1;
            var enhancementTelemetry = new Telemetry
            {
                category = EventDevLogAction.Category.Enhancement,
                action = nextState.ToString(),
                not = EventDevLogAction.Not.Empty,
                additionalInformation = gameObject.name,
                result = EventDevLogAction.Result.Empty,
                test = tierNumber.ToString(),
                notResult = EventDevLogAction.Not.Empty
            };
            // The telemetry message is published whether or not a ship is current; only the
            // ship-state snapshot below needs ShipRoot.Current.
            BareMessenger.Publish(new ClientTelemetryMessage()
            {
                payload = enhancementTelemetry
            });

            if (ShipRoot.Current!= null) //Guard against cases where the action takes place after the player leaves the ship
            {
                ShipRoot.Current.LogShipState(SnapshotEvent.ShipState.Enhancement);
            }
        }

        public void SetCooldownTimer()
        {
            Debug.Log("Cooldown set");
            _cooldownStartTime = (int)Time.time;
            // The end is the start plus a jittered duration of at least 0.01 s, truncated: a start
            // of 40 and a duration of 7.8 give an end of 47.
            _cooldownEndTime = (int)(_cooldownStartTime + AppliedEnhancementEffect.GetJitteredCooldownDuration());
        }

        public void SetFailureTimer()
        {
            _failureStartTime = (int)Time.time;
            _failureEndTime = (int)(_failureStartTime + AppliedEnhancementEffect.GetJitteredFailureDuration());
        }

        /// <summary>
        /// Applies the asset's selection directly, without SetState's clearing for Inactive,
        /// Cooldown and Failed. Here Failed applies FailedModifiers and Inactive reapplies the last
        /// active set, while state and timers are left unchanged.
        /// </summary>
        public void EnableModifiers(EnhancementState state, float grade)
        {
            var modifiers = AppliedEnhancementEffect.SelectModifiers(state, grade);
            StatsUtils.SetEnhancementStateModifiers(this, StatTargets, modifiers);
        }
        #endregion

        #region Controls
        public bool CanBeLocallyUsed()
        {
            // Exact equality, so a combined value such as Disabled plus Inactive does not count as
            // usable.
            return CurrentState == EnhancementState.Inactive
                   || CurrentState == EnhancementState.Active;
        }

        public bool CanBeLocallyTinkered()
        {
            // The repair stat is rounded to a whole number through its F0 text before the
            // comparison. A value of 1.6 becomes 2, which allows tinkering with a Failed
            // enhancement; 1.4 becomes 1, which does not.
            return CurrentState == EnhancementState.Inactive
                   || CurrentState.Value.HasFlag(EnhancementState.Disabled)
                   || (CurrentState.Value.HasFlag(EnhancementState.Failed) &&
                       int.Parse(StatTargets.GetFloatStat(ModifiableEnhancementStat.RepairMultiplier).ToString("F0")) >=2);
        }

        public bool CanBeLocallyImproved()
        {
            // True for any value that carries Active, combined states included.
            return CurrentState.Value.HasFlag(EnhancementState.Active);
        }
        #endregion

        #region Networking

        public override void WriteData(PhotonStream stream, bool requestFullSync = false)
        {
            // Only CurrentState is sent; timers, grade and multiplier are not, so only the owner's
            // Update can act on them.
            CurrentState.WritePun(stream, requestFullSync);
        }

        public override void ReadData(PhotonStream stream, double sendTime)
        {
            CurrentState.ReadPun(stream, sendTime);
        }
        #endregion

        #region IDescriptiveModifierSource

        public string GetEnhancementStateDescription()
        {
            return CurrentState.GetDescription();
        }

        public string GetHeader() => gameObject.name;

        public string GetDescription() => AppliedEnhancementEffect.GetDescription();
        #endregion
    }
}
