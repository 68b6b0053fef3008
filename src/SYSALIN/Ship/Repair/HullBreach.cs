/*
 * Drives one hull breach through three states (none, minor, major), switching visuals, colliders,
 * leak sound and particles whenever State is set. A minor breach is fixed by progress on
 * minorRepairObject: that progress is mirrored onto the plate animation, and the breach ends once
 * the object reports repaired. A major breach is fixed by a carryable landing in majorPlateSocket,
 * which plays the plate placement and ends the breach after the animation length. Both paths
 * finish in OnRepaired, which raises Repaired, and Initialize copies the config's required task
 * counts into both repair objects.
 */
using System;
using Client;
using SYSALIN.Network;
using Gameplay.Carryables;
using Gameplay.Utilities;
using SYSALIN.Objects;
using FMODUnity;
using Client.Player.Interactions;
using SYSALIN.Client.Ship.Interactions;
using SYSALIN.Space;
using UnityEngine;
using SYSALIN.Client.Player.Interactions;

namespace SYSALIN.Ship.Repair
{
    [Serializable]
    public partial class HullBreach : MonoBehaviour, IContextInfoItem
    {
        private Action<HullBreach> _onRepaired;
        public event Action<HullBreach> Repaired
        {
            // Removing before adding keeps a handler from being registered twice, so a repair
            // notifies each listener once.
            add { _onRepaired -= value; _onRepaired += value; }
            remove { _onRepaired -= value; }
        }

        [SerializeField]
        public StudioEventEmitter leakSound;
        [SerializeField]
        public StudioEventEmitter repairedSound;

        [SerializeField]
        public ContextInfo minorContextInfo;
        [SerializeField]
        public RepairObject minorRepairObject;
        [SerializeField]
        public GameObject minorRepairVisuals;
        [SerializeField]
        public Collider minorRepairCollider;

        [SerializeField]
        public ContextInfo majorContextInfo;
        [SerializeField]
        public RepairObject majorRepairObject;
        [SerializeField]
        public GameObject majorRepairVisuals;
        [SerializeField]
        public CarryablesSocketActor majorPlateSocket;
        [SerializeField]
        public Collider majorRepairCollider;
        
        [SerializeField]
        public ParticleSystem[] majorRepairParticles;

        public BreachState _state;

        public ContextInfoViewModel ContextInfo 
        {
            get
            {
                // Only the two active states get text; a null ContextInfo asset yields a null view
                // model through ToViewModel rather than an empty one.
                if (_state == BreachState.MinorBreachActive)
                {
                    return ToViewModel(minorContextInfo);
                }

                if (_state == BreachState.MajorBreachActive)
                {
                    return ToViewModel(majorContextInfo);
                }

                // With no breach the panel gets an empty header and body instead of null.
                return new ContextInfoViewModel
                {
                    Header = "",
                    Body = ""
                };
            }
        }

        private static ContextInfoViewModel ToViewModel(ContextInfo info)
        {
            return info == null ? null : new ContextInfoViewModel { Header = info.HeaderText, Body = info.BodyText, Icon = info.Icon, source = info };
        }

        public BreachState State
        {
            get => _state;
            // The setter always reapplies everything, even for the current value; SetCondition is
            // where unchanged states are filtered out.
            set
            {
                minorRepairVisuals.SetActive(value == BreachState.MinorBreachActive);
                minorRepairCollider.enabled = value == BreachState.MinorBreachActive;
                majorRepairVisuals.SetActive(value == BreachState.MajorBreachActive);
                majorRepairCollider.enabled = value == BreachState.MajorBreachActive;

                // Both sounds stop first, so a change never leaves the old loop or the repaired
                // cue running; the leak then restarts for either active state.
                repairedSound.Stop();
                leakSound.Stop();

                if (value == BreachState.MajorBreachActive
                    || value == BreachState.MinorBreachActive)
                {
                    leakSound.Play();
                }

                // Particles only emit during a major breach.
                foreach (var particle in majorRepairParticles)
                {
                    var emission = particle.emission;
                    emission.enabled = value == BreachState.MajorBreachActive;
                }

                // _state is written last, so while the setter runs, State still returns the old
                // value.
                _state = value;
            }
        }

        public HullBreachRepairPlateAnimator _repairPlateAnimator;
        public HullDamageConfig _config;

        public void Initialize(PlayerControlledShip playerShip, HullDamageConfig config)
        {
            _config = config;

            // Each repair object gets its count from the config; for example, a config value of 3
            // means three replicator tasks for that repair.
            minorRepairObject.requiredCount = config.minorRepairRequiredReplicatorTasks;
            majorRepairObject.requiredCount = config.majorRepairRequiredReplicatorTasks;
        }

        public void OnEnable()
        {
            // These subscriptions pair with OnDisable, so a disabled breach ignores repair
            // progress and socketed plates.
            minorRepairObject.RepairPerformed += UpdateMajorBreachRequirement;
            majorPlateSocket.AcquireCarryable += OnMajorSocketAcquireCarryable;
        }

        public void OnDisable()
        {
            minorRepairObject.RepairPerformed -= UpdateMajorBreachRequirement;
            majorPlateSocket.AcquireCarryable -= OnMajorSocketAcquireCarryable;
        }

        public void SetCondition(BreachCondition newCondition)
        {
            // Intact maps to NoBreach, Minor to MinorBreachActive, and any other condition to
            // MajorBreachActive.
            BreachState newState =
                newCondition == BreachCondition.Intact
                ? BreachState.NoBreach
                : newCondition == BreachCondition.Minor
                    ? BreachState.MinorBreachActive
                    : BreachState.MajorBreachActive;

            // Repeated conditions return here, so a resent condition does not restart the leak
            // sound or reset plate progress.
            if (newState == State)
            {
                return;
            }

            State = newState;

            // The plate animation is reset after every real change, including a change to
            // NoBreach.
            _repairPlateAnimator.ResetPlate();
        }

        public void UpdateMajorBreachRequirement()
        {
            // Progress from the minor repair object is ignored unless a minor breach is active.
            if (_state != BreachState.MinorBreachActive)
            {
                return;
            }

            // Progress is clamped to 0–1 before it drives the animator; for example, a progress of
            // 1.2 shows as 1.
            var value = Mathf.Clamp01(minorRepairObject.Progress);
            _repairPlateAnimator.SetRepairAmount(value);

            if (minorRepairObject.IsRepaired)
            {
                OnRepaired();
            }
        }

        /// <summary>
        /// Runs for any carryable entering the socket; outside a major breach it does nothing.
        /// </summary>
        public void OnMajorSocketAcquireCarryable(ICarrier a, CarryableObject carryable, ICarrier ___)
        {
            if (_state == BreachState.MajorBreachActive)
            {
                _repairPlateAnimator.PlacePlate();

                // Unity's Invoke calls OnRepaired by name after repairAnimLength seconds, so the
                // breach clears when the placement animation finishes.
                Invoke(nameof(OnRepaired), _repairPlateAnimator.repairAnimLength);
            }
        }

        public void OnRepaired()
        {
            leakSound.Stop();
            // State is set before the repaired cue plays because the setter stops repairedSound.
            State = BreachState.NoBreach;
            repairedSound.Play();

            // Listeners run last, when the breach already reads NoBreach.
            _onRepaired?.Invoke(this);
        }
    }
}
