/*
 * A single thruster booster, run as a state machine. It charges over time, holds the charge,
 * discharges for Duration, then cools down until it destroys its own game object. Lever, power and
 * controller calls all change state through ChangeState, which also sets the lever position and
 * diode and raises OnStateChanged. Start finds the ship engine and the ThrusterBoosterController
 * by tag and registers with the controller, so those tagged objects must exist; OnDestroy
 * unregisters.
 */
using SYSALIN.Network;
using SYSALIN.Objects;
using SYSALIN.Ship.Hull;
using DG.Tweening;
using Opsive.Shared.Inventory;

namespace SYSALIN.Ship.Modules
{
    using System;
    using UnityEngine;
    using UnityEngine.Events;
    using Sirenix.OdinInspector;
    using Gameplay.Utilities;
    using Gameplay.Carryables;
    using Gameplay.Tags;
    using Opsive.Shared.Game;
    using Opsive.Shared.Utility;
    using Gameplay.Ship;
    using Gameplay.Power;

    public partial class ThrusterBooster :
        MonoBehaviour,
        IStatCollectionHolder,
        ITaggable
    {
        public UnityEvent onChargeStarted;
        
        public UnityEvent onDischargeStarted;
        

        public System.Action<ThrusterBooster> OnThrusterBoosterStateChange;
        /// <summary>
        /// TriggerBooster overwrites this with the duration the booster is fired for.
        /// </summary>
        public ModifiableFloat Duration = 360f;

        [UnityEngine.Serialization.FormerlySerializedAs("totalChargeTimeSeconds")]
        public float TotalChargeTimeSeconds = 30f;

        public ModifiableFloat CooldownSeconds = 240f;
        public ModifiableFloat RechargeSpeed = 1f;

        [UnityEngine.Serialization.FormerlySerializedAs("lever")] [SerializeField]
        public SYSALIN.Client.Ship.Interactions.Lever Lever;

        [UnityEngine.Serialization.FormerlySerializedAs("diode")] [SerializeField]
        public SYSALIN.Client.Ship.Views.Diode Diode;

        [NonSerialized] public ThrusterBoosterState State;
        /// <summary>
        /// Not reset by ChargingPaused, so a paused charge resumes where it stopped.
        /// </summary>
        [NonSerialized] public float ChargeTimer;
        [NonSerialized] public float DischargeTimer;
        [NonSerialized] public float CooldownTimer;

        [SerializeField] public PowerDrain localPowerDrain;
        [SerializeField] public CsTag[] csTags;

        public System.Action<ThrusterBoosterState> OnStateChanged;

        public Transform HolderTransform => transform;
        public StatTagCollection Stats => _stats;
        public SYSALIN.Client.Ship.Interactions.Lever ChargeLever => Lever;
        public StatTagCollection _stats = new();
        public Coroutine _statLinkWaiter;
        public ShipEngine _engine;
        public ThrusterBoosterController _controller;
        public VoidDriveModule _impulseDrive;
        public CsTag[] CsTags => csTags;

        public void OnEnable()
        {
            if (_statLinkWaiter != null)
                StopCoroutine(_statLinkWaiter);
            // Restarted on every enable, with any earlier waiter stopped first, so only one runs
            // at a time.
            _statLinkWaiter = StartCoroutine(Tweaks.Instance.LinkStatCollection(gameObject));
        }

        public void OnDisable()
        {
            if (_statLinkWaiter != null)
                StopCoroutine(_statLinkWaiter);
            // Disabling drops any charge, and it disables every socket under the parent, not only
            // this booster's.
            ChangeState(ThrusterBoosterState.Uncharged);

            foreach (CarryablesSocket socket in transform.parent.GetComponentsInChildren<CarryablesSocket>(true))
            {
                socket.SocketState = SocketState.DISABLE;
            }
        }

        public void Awake()
        {
        }

        public void Start()
        {
            // Any power change of the local drain reruns UpdateFeedback, which can only end a
            // running discharge.
            localPowerDrain.PowerStateChanged += _ => UpdateFeedback();

            _engine = GameObject.FindWithTag("Player Engine").GetComponent<ShipEngine>();
            _controller = GameObject.FindWithTag(Tags.SHIP_TAG_NAME).GetComponentInChildren<ThrusterBoosterController>();
            _impulseDrive = _controller._impulseDrive;
            // Registering puts this booster in the list the controller uses for readiness checks
            // and index-based firing.
            _controller.Register(this);
        }

        public void OnDestroy()
        {
            _controller.Unregister(this);
        }

        public void Update()
        {
            switch (State)
            {
                case ThrusterBoosterState.Uncharged:
                    break;

                case ThrusterBoosterState.ChargingPaused:
                    break;

                case ThrusterBoosterState.Charging:
                    ChargeTimer += Time.deltaTime * RechargeSpeed;

                    // Worked through: at 0.02 s per frame and RechargeSpeed 1, charging takes 1500
                    // frames before Charged.
                    if (ChargeTimer >= TotalChargeTimeSeconds)
                    {
                        // Reset so the next charge starts from zero.
                        ChargeTimer = 0;
                        ChangeState(ThrusterBoosterState.Charged);
                    }

                    break;

                case ThrusterBoosterState.Charged:
                    break;

                case ThrusterBoosterState.DischargingPaused:
                    break;

                case ThrusterBoosterState.Discharging:
                    DischargeTimer += Time.deltaTime;

                    // A discharge ends on its own after Duration.Value seconds; when fired over
                    // the network that is the sent duration.
                    if (DischargeTimer >= Duration.Value)
                    {
                        DischargeTimer = 0f;
                        ChangeState(ThrusterBoosterState.Cooldown);
                    }

                    break;

                case ThrusterBoosterState.Cooldown:

                    CooldownTimer += Time.deltaTime;

                    if (CooldownTimer >= CooldownSeconds.Value)
                    {
                        CooldownTimer = 0f;

                        // Destroying the object runs OnDestroy, which unregisters the booster, so
                        // each booster is used only once.
                        Destroy(gameObject);
                    }

                    break;
            }
        }

        [ContextMenu("Discharge Now")]
        public void TriggerBooster(float duration)
        {
            Duration.Value = duration;
            ChangeState(ThrusterBoosterState.Discharging);
        }

        public ThrusterBoosterState GetCurrentState()
        {
            return State;
        }

        /// <summary>
        /// A lever press pauses or resumes charging and discharging, and fires a charged booster.
        /// Discharging pauses only when the lever's Every flag is off. Uncharged, Cooldown and Off
        /// are ignored.
        /// </summary>
        public void OnLeverEngaged()
        {
            if (State == ThrusterBoosterState.Charging)
            {
                ChangeState(ThrusterBoosterState.ChargingPaused);
            }
            else if (State == ThrusterBoosterState.Charged)
            {
                ChangeState(ThrusterBoosterState.Discharging);
            }
            else if (State == ThrusterBoosterState.Discharging)
            {
                if (!Lever.Every)
                {
                    ChangeState(ThrusterBoosterState.DischargingPaused);
                }

                return;
            }
            else if (State == ThrusterBoosterState.ChargingPaused)
            {
                ChangeState(ThrusterBoosterState.Charging);
            }
            else if (State == ThrusterBoosterState.DischargingPaused)
            {
                ChangeState(ThrusterBoosterState.Discharging);
            }
        }

        public void ChangeState(ThrusterBoosterState state)
        {
            // State is set before the switch so OnStateChanged handlers read the new value. The
            // paused states leave lever and diode as they were.
            State = state;

            switch (State)
            {
                case ThrusterBoosterState.Uncharged:
                    // Diode power per state: 0 uncharged, 1 charging, 2 charged, 3 discharging, 4
                    // cooldown.
                    Diode.Power = 0;
                    Lever.ChangeState(0);
                    break;

                case ThrusterBoosterState.ChargingPaused:
                    break;

                case ThrusterBoosterState.Charging:
                    Lever.ChangeState(1);
                    Diode.Power = 1;
                    break;

                case ThrusterBoosterState.Charged:
                    Lever.ChangeState(3);
                    Diode.Power = 2;
                    break;

                case ThrusterBoosterState.Discharging:
                    Lever.ChangeState(1);
                    Diode.Power = 3;
                    break;

                case ThrusterBoosterState.DischargingPaused:
                    break;

                case ThrusterBoosterState.Cooldown:
                    Lever.ChangeState(0);
                    Diode.Power = 4;
                    break;
            }

            OnStateChanged?.Invoke(State);
        }

        public void UpdateFeedback()
        {
            // Only a loss of power matters here; getting power back changes nothing.
            if (!IsPowered())
                TriggerPowerLoss();
        }

        public void TriggerPowerLoss()
        {
            // A discharge that loses power goes straight to Cooldown; the other states are left
            // alone.
            if (State == ThrusterBoosterState.Discharging)
                ChangeState(ThrusterBoosterState.Cooldown);
        }

        /// <summary>
        /// Whether the booster is charged and can be fired now.
        /// </summary>
        public bool CanBoost => State == ThrusterBoosterState.Charged;

        /// <summary>
        /// Whether the pilot's display shows this booster: every state but switched off.
        /// </summary>
        public bool ShouldShowGizmo => State != ThrusterBoosterState.Off;

        /// <summary>
        /// The part of the cooldown still to run, from 1 (just started) to 0; 0 outside the cooldown.
        /// </summary>
        public float RemainingCooldown =>
            State == ThrusterBoosterState.Cooldown && CooldownSeconds.Value > 0f
                ? Mathf.Clamp01(1f - CooldownTimer / CooldownSeconds.Value)
                : 0f;

        /// <summary>
        /// Tells the booster its station's power turned on or off: with power an uncharged or
        /// paused booster charges; without it charging pauses and a running discharge is lost.
        /// </summary>
        public void SendChargeState(bool isOn)
        {
            if (isOn)
            {
                // With power back, Off, Uncharged and ChargingPaused start or resume charging; the
                // other states ignore it.
                if (State == ThrusterBoosterState.Off || State == ThrusterBoosterState.Uncharged || State == ThrusterBoosterState.ChargingPaused)
                {
                    ChangeState(ThrusterBoosterState.Charging);
                }
            }
            else
            {
                // Without power, a charging booster pauses and keeps its timer. Any other state
                // goes through TriggerPowerLoss, which affects only Discharging.
                if (State == ThrusterBoosterState.Charging)
                {
                    ChangeState(ThrusterBoosterState.ChargingPaused);
                }
                else
                {
                    TriggerPowerLoss();
                }
            }
        }

        public bool IsPowered()
        {
            return localPowerDrain.IsPowered();
        }

        public void OnGrabLever()
        {
            // Grabbing fires a charged booster or starts charging an uncharged one; other states
            // ignore it.
            if (State == ThrusterBoosterState.Charged)
            {
                ChangeState(ThrusterBoosterState.Discharging);
            }
            else if (State == ThrusterBoosterState.Uncharged)
            {
                ChangeState(ThrusterBoosterState.Charging);
            }
        }
    }
}
