/*
 * Shows the combined absorption of all tracked shields as a percentage label. Start waits for the
 * UI document, finds the label, marks the component ready and registers every existing shield.
 * From then on ShieldAdded works as a toggle: it adds an unknown shield, removes a known one, and
 * recomputes the label either way. The _ready flag keeps OnEnable, OnDisable and OnDestroy from
 * touching the shield system before Start has run.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using SYSALIN.Ship.Shield;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UIElements;

namespace UI.PilotHUD
{
    public class ShieldAbsorptionDisplay : MonoBehaviour
    {
        public UIDocument targetDoc;
        public ShieldSystem _shieldSystem;
        public VisualElement _container;
        public Label _valueLabel;
        public readonly List<ShieldDamagable> _shields = new();
        public bool _ready;
        /// <summary>
        /// Holds the exact delegate added for each shield so it can be removed later; a freshly
        /// created lambda would not match.
        /// </summary>
        public readonly Dictionary<ShieldDamagable, UnityAction> _destroyedHandlers = new();

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnEnable()
        {
            if (_ready == false)
                return;

            // Resubscribes after a disable. The first subscription happens in Start, because
            // OnEnable runs before the component is ready.
            _shieldSystem.ShieldAdded += ShieldAdded;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnDisable()
        {
            if (_ready == false)
                return;

            _shieldSystem.ShieldAdded -= ShieldAdded;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnDestroy()
        {
            if (_ready == false)
                return;

            // Copied because each ShieldAdded call below removes the shield from _shields, which
            // would break iteration over the live list.
            var shields = _shields.ToArray();
            foreach (var shield in shields)
            {
                // The shield is already tracked, so this call unregisters it and drops its
                // listeners.
                ShieldAdded(shield);
                Debug.Log($"Force removed {shield.name}");
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public IEnumerator Start()
        {
            while (targetDoc == null)
                yield return null;
            
            _container = targetDoc.rootVisualElement.Q("display-container");
            _container.Clear();
            _valueLabel = targetDoc.rootVisualElement.Q<Label>("shield-absorption-display");
            _ready = true;
            foreach (var shield in _shieldSystem.Shields)
                ShieldAdded(shield);
            // Subscribes only if the component is enabled now; otherwise OnEnable does it later,
            // which avoids a double subscription.
            if (isActiveAndEnabled)
                _shieldSystem.ShieldAdded += ShieldAdded;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ShieldAdded(ShieldDamagable shield)
        {
            if (_shields.Contains(shield))
            {
                _shields.Remove(shield);
                // The listeners removed here are the same instances that were added.
                if (_destroyedHandlers.Remove(shield, out var destroyed))
                    shield.onShieldDestroyed.RemoveListener(destroyed);
                shield.onShieldUpdated.RemoveListener(ShieldUpdated);
            }
            else
            {
                _shields.Add(shield);
                // Destruction routes back into ShieldAdded, and because the shield is then known,
                // it is removed.
                UnityAction destroyed = delegate { ShieldAdded(shield); };
                _destroyedHandlers[shield] = destroyed;
                shield.onShieldDestroyed.AddListener(destroyed);
                shield.onShieldUpdated.AddListener(ShieldUpdated);
            }

            UpdateAbsorptionLabel();
        }

        public void ShieldUpdated(ShieldDamagable _) => UpdateAbsorptionLabel();

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void UpdateAbsorptionLabel()
        {
            float absorption = 0;
            foreach (var shield in _shields)
            {
                absorption += shield.Absorption;
            }

            // The sum of absorptions is truncated to whole percent: shields at 0.25 and 0.5 show
            // +75%, and an empty list shows +0%.
            _valueLabel.text = $"+{(int) (absorption * 100)}%";
        }
    }
}
