/*
 * Interactable for a carryable object, with the ICarryableObjectActor on the same object required
 * by the RequireComponent attribute. IsInteractive decides whether the player may target it from
 * who holds the carryable, unless an override delegate decides instead. On highlight, a carryable
 * held in a crane is picked up for the local player or for the server; any other carryable gets an
 * outline. Un-highlighting always stops the outline.
 */
using SYSALIN.Ship.Scanning;
using SYSALIN.Ship.Hull;
using SYSALIN.Network;
using SYSALIN.Objects;
using SYSALIN.Client.Player.Interactions;
using Client.Player.Interactions;
using Gameplay.Carryables;
using Opsive.UltimateCharacterController.Character;
using Opsive.UltimateCharacterController.Objects.CharacterAssist;
using System;
using Opsive.UltimateCharacterController.Game;
using UnityEngine;
using UnityEngine.Serialization;
using SYSALIN.Client.Ship.Objects;

namespace SYSALIN.Client.Ship.Interactions
{
    [RequireComponent(typeof(ICarryableObjectActor))]
    public partial class Grabbable : AbstractInteractable
    {
        /// <summary>
        /// A read-only view of the serialized _IKTargets array.
        /// </summary>
        public AbilityIKTarget[] IKTargets => _IKTargets;

        public Vector3 CarryingOffset = Vector3.zero;
        public bool UseOverrideHoldingAngle = false;
        public Vector3 OverrideHoldingAngle;
        public bool ShouldManuallySetupIKTargets = false;

        [SerializeField] public AbilityIKTarget[] _IKTargets;
        public Collider _collider;
        public int _collisionCount;
        public Collider _lastExternalCollider;
        public float _originalPitchDownLimit;

        /// <summary>
        /// When set, it replaces the carrier checks below, but only after base.IsInteractive has
        /// passed.
        /// </summary>
        public Func<bool> OverrideIsInteractive;

        public override bool IsInteractive
        {
            get
            {
                if (!base.IsInteractive)
                {
                    return false;
                }

                if (OverrideIsInteractive != null)
                {
                    return OverrideIsInteractive.Invoke();
                }

                // No holder gives true, a holder with an ICharacterCarryObject component gives
                // true, and any other holder gives false.
                var acquiredBy = Carryable.AcquiredBy;
                if (acquiredBy == null)
                {
                    return true;
                }

                // Target other grabbables freed by players.
                if (acquiredBy.HasComponent<ICharacterCarryObject>())
                {
                    return true;
                }

                return false;
            }
        }

        public Collider Collider => _collider;
        public CarryableObject Carryable => CarryableActor.carryableObject;
        /// <summary>
        /// Calls GetComponent on every access, and Carryable goes through it too.
        /// </summary>
        public ICarryableObjectActor CarryableActor => GetComponent<ICarryableObjectActor>();

        public override void Start()
        {
            base.Start();
            // Set after base.Start, so this value wins over anything the base sets.
            _isInteractive = true;
        }

        public override void Highlighted(bool isHighlighted)
        {
            // Acts only on a change, so repeated calls with the same value send no duplicate
            // pickup requests.
            if (_isHighlighted != isHighlighted)
            {
                _isHighlighted = isHighlighted;
                if (isHighlighted)
                {
                    if (Carryable.IsInCrane)
                    {
                        // The master client picks up as the Server id; other clients use their
                        // local player id.
                        var carrierID = CachedNetworking.IsMasterClient
                            ? NetworkPlayerID.Server
                            : (NetworkPlayerID)CachedNetworking.LocalPlayerId;
                        // A crane-held carryable is picked up just by highlighting it and gets no
                        // outline.
                        CarryableManager.Instance.PickupCarryableInCrane(carrierID, CarryableActor.carryableObject);
                    }
                    else
                    {
                        HighlightController.Instance.HighlightOutline(gameObject);
                    }
                }
                else
                {
                    HighlightController.Instance.StopHighlighting(gameObject);
                }
            }
        }
    }
}
