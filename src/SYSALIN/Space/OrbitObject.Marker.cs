using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Localization;

namespace SYSALIN.Space
{
    /// <summary>
    /// What an object's marker on the HUD follows: whether the object is there and active, its
    /// level and label, its invulnerability, shields and mods, and the local player coming near.
    /// </summary>
    public partial class OrbitObject
    {
        /// <summary>
        /// The object's level, when it has one.
        /// </summary>
        [NonSerialized] public EventVariable<int> Level;

        /// <summary>
        /// The locale the object's label was last written in.
        /// </summary>
        public readonly EventVariable<Locale> Marking = new EventVariable<Locale>();

        private Action<bool> _onActivationChange;
        private Action<bool> _onEmbodimentChange;
        private Action _onModifiersChanged;
        private readonly Dictionary<Action<bool>, UnityEngine.Events.UnityAction> _invulnerabilityListeners = new Dictionary<Action<bool>, UnityEngine.Events.UnityAction>();

        /// <summary>
        /// True while the object is present in the scene.
        /// </summary>
        public bool embodiment => this != null && gameObject.activeInHierarchy;

        public GUIDUnion? guid => GetGuid();

        /// <summary>
        /// Raised with true when the object is enabled and false when it is disabled.
        /// </summary>
        public event Action<bool> OnActivationChange
        {
            add => _onActivationChange += value;
            remove => _onActivationChange -= value;
        }

        /// <summary>
        /// Raised with whether the object is present whenever it appears or goes.
        /// </summary>
        public event Action<bool> OnEmbodimentChange
        {
            add => _onEmbodimentChange += value;
            remove => _onEmbodimentChange -= value;
        }

        /// <summary>
        /// Raised whenever stat mods are put on or taken off the object.
        /// </summary>
        public event Action OnModifiersChanged
        {
            add => _onModifiersChanged += value;
            remove => _onModifiersChanged -= value;
        }

        /// <summary>
        /// Raised with the new label locale.
        /// </summary>
        public event Action<Locale> OnMarkerChanged
        {
            add => Marking.OnChanged += value;
            remove => Marking.OnChanged -= value;
        }

        /// <summary>
        /// Raised with whether the object is invulnerable whenever that changes.
        /// </summary>
        public event Action<bool> OnInvulnerabilityChange
        {
            add
            {
                if (value == null || _invulnerabilityListeners.ContainsKey(value)) return;
                UnityEngine.Events.UnityAction listener = () => value(IsInvulnerable);
                _invulnerabilityListeners[value] = listener;
                Invulnerability.OnValueChanged.AddListener(listener);
            }
            remove
            {
                if (value == null || !_invulnerabilityListeners.TryGetValue(value, out var listener)) return;
                _invulnerabilityListeners.Remove(value);
                Invulnerability.OnValueChanged.RemoveListener(listener);
            }
        }

        /// <summary>
        /// Raised when the local player comes within the object's proximity warning range, and
        /// when they leave it.
        /// </summary>
        public event Action OnEnterProximity;
        public event Action OnExitProximity;

        /// <summary>
        /// Raised when the shield's recharge changes, and with its old and new energy.
        /// </summary>
        public event Action OnShieldsRechargeChangeApprox;
        public event Action<float, float> OnShieldEnergyChangeApprox;

        public override void OnEnable()
        {
            base.OnEnable();
            _onActivationChange?.Invoke(true);
            _onEmbodimentChange?.Invoke(true);
        }

        public override void OnDisable()
        {
            base.OnDisable();
            _onActivationChange?.Invoke(false);
            _onEmbodimentChange?.Invoke(false);
        }

        private DamageState _damage;

        /// <summary>
        /// How damaged the object is, for its marker's icon.
        /// </summary>
        public DamageState Damage => _damage ??= new DamageState(this);

        /// <summary>
        /// The share of its hit points an object has left, and notice when that changes.
        /// </summary>
        public sealed class DamageState
        {
            private readonly OrbitObject _object;
            private readonly Dictionary<Action, Action<float, float>> _listeners = new Dictionary<Action, Action<float, float>>();

            public DamageState(OrbitObject orbitObject)
            {
                _object = orbitObject;
            }

            /// <summary>
            /// Hit points left as a share of the maximum, from 0 to 1; 0 without a maximum.
            /// </summary>
            public float Percentage => _object.MaxHitPointsValue > 0f ? Mathf.Clamp01(_object.HitPoints / _object.MaxHitPointsValue) : 0f;

            /// <summary>
            /// Raised whenever the object's hit points change.
            /// </summary>
            public event Action OnChange
            {
                add
                {
                    if (value == null || _listeners.ContainsKey(value)) return;
                    Action<float, float> listener = (previous, current) => value();
                    _listeners[value] = listener;
                    _object.HitPointsChanged += listener;
                }
                remove
                {
                    if (value == null || !_listeners.TryGetValue(value, out var listener)) return;
                    _listeners.Remove(value);
                    _object.HitPointsChanged -= listener;
                }
            }
        }

        /// <summary>
        /// The squared distance from the object to <paramref name="position"/>.
        /// </summary>
        public float DistanceSquaredToEmbodiment(Vector3 position)
        {
            return (transform.position - position).sqrMagnitude;
        }
    }
}
