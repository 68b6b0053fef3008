/*
 * Processes resource carryables. When a carryable is acquired, it looks up a cooldown effect by
 * the payload's rarity and refreshes stat update registration. StatTargets yields the stat holders
 * from Targets, then a single fallback chosen from the root platform, the parent, or parentObject.
 * Ownership operations are set to Self in Start.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using SYSALIN.Ship.Object;
using UnityEngine;
using UnityEngine.Serialization;
using RSG;

using Gameplay.Carryables;
using Gameplay.SpacePlatforms;
using Gameplay.Utilities;
using SYSALIN.Client.Utils;
using SYSALIN.Objects;
using SYSALIN.Client.Ship.Interactions;

namespace SYSALIN.Ship.Hull
{
    ///<summary>   Socket for processing resource carryables. </summary>
    public class ResourceProcessorSocket : CarryablesSocket, IModifierSource
    {
        [Serializable]
        public class RarityEffect
        {
            public RarityType RarityType;
            public float Duration;
            public List<StatMod> Modifiers;
        }

        /// <summary>
        /// Holders come from Targets in list order, and nested collections are flattened. Entries
        /// that are neither kind are logged and skipped.
        /// </summary>
        public IEnumerable<IStatCollectionHolder> StatTargets
        {
            get {
                // Add Tactical entries
                foreach (var target in Targets ?? new List<Component>())
                {
                    if (target is IStatCollectionHolder statHolder)
                        yield return statHolder;
                    else if (target is ISafeCollection<IStatCollectionHolder> recursiveStatHolders)
                    {
                        foreach (IStatCollectionHolder holder in recursiveStatHolders.EnumerateAll())
                            yield return holder;
                    }
                    else
                        Debug.LogError($"CarryableModifier Targets component {target} is not a {nameof(IStatCollectionHolder)}");
                }
                
                // There is really only ever supposed to be one target.
                if (useRootTarget) {
                  var root = transform.root;
                  // The root is used only when it is not parentObject's transform; yield break
                  // then skips the parent and parentObject.
                  if (root != parentObject.transform) {
                    yield return root.GetComponent<SpacePlatform>();
                    yield break;
                  } 
                }
                  
                if (useParentTarget) {
                  var parent = transform.parent;
                  // Same pattern for the direct parent: if the parent is parentObject's transform,
                  // the code falls through to yield parentObject.
                  if (parent != parentObject.transform) { 
                    yield return parent.GetComponent<IStatCollectionHolder>();
                    yield break;
                  }
                }
                
                yield return parentObject;
            }
        }
        
        [SerializeField] public Component statHolder;
        [SerializeField] public bool useRootTarget;
        [SerializeField] public bool useParentTarget;

        [RequireInterface(typeof(IStatCollectionHolder))]
        public List<Component> Targets;
        [SerializeField]
        public FloatEvent OnCooldownStarted;

        [SerializeField]
        public RarityEffect defaultEffect;

        [SerializeField]
        public RarityEffect[] rarityEffects;
        
        public RepeatEventScheduler.RepeatEventHandle powerConsumptionHandle;

        public override void Start()
        {
            base.Start();
            CarryablesSocketActor.ownershipOperations = CarryablesSocketActor.OwnershipOperations.Self ;
            OnAcquireCarryable += OnAcquiredCarryable;
        }

        public void OnAcquiredCarryable(ICarrier a, CarryableObject carryable, ICarrier __) {
          StartBurningResourceIntoPower();
        }

        public void StartBurningResourceIntoPower()
        {
            UpdatePowerConsumption();

            // Stat Collection Events
            UnregisterForUseStatUpdates();
            // Unregistering before registering keeps a repeated acquisition from leaving a
            // duplicate stat update subscription.
            RegisterForUseStatUpdates();
        }

        public void UpdatePowerConsumption()
        {
            // Any running power consumption handle is stopped first, so an empty socket ends with
            // no handle.
            if (powerConsumptionHandle != null) {
                powerConsumptionHandle.Stop();
                powerConsumptionHandle = null;
            }

            if (!_carrier.HasCarryable) {
                return;
            }

            var payload = _carrier.Carryable;

            var def = defaultEffect;
            // The first rarity effect whose type matches the payload's rarity wins. With no match,
            // defaultEffect is used.
            foreach (var effect in rarityEffects) {
              if (effect.RarityType == payload.Rarity) {
                def = effect;
                break;
              }
            }

            if (def == null) {
              Debug.LogWarning($"No default effect supplied for {gameObject.name}");
              return;
            }

            // Listeners receive the chosen effect's Duration, for example 30 for a matching entry
            // whose Duration is 30.
            OnCooldownStarted?.Invoke(def.Duration);
        }
   }
}
