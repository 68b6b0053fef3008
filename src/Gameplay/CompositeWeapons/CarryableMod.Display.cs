using System;
using SYSALIN.Objects;
using UnityEngine;

namespace Gameplay.CompositeWeapons
{
    /// <summary>
    /// The mod as the context info shows it, the socket it is headed for, and the stats of the
    /// body its modifiers go on.
    /// </summary>
    public partial class CarryableMod
    {
        public Sprite ItemIcon;

        [SerializeField]
        public string tooltip;

        /// <summary>
        /// The weapon socket the mod was asked into, if any.
        /// </summary>
        [NonSerialized]
        public WeaponSocket RequestedSocket;

        public event Action OnModAdded;
        public event Action OnModRemoved;
        public event Action OnShownChanged;
        public event Action OnTooltipVariablesUpdated;

        public string Tooltip => string.IsNullOrEmpty(tooltip) ? description : tooltip;

        /// <summary>
        /// The body the mod's stat modifiers are kept on; made on the mod when none is present.
        /// </summary>
        public OrbitRigidbody OrbitRigidbody
        {
            get
            {
                var body = GetComponentInParent<OrbitRigidbody>();
                return body != null ? body : gameObject.AddComponent<OrbitRigidbody>();
            }
        }

        public void RaiseModAdded() => OnModAdded?.Invoke();

        public void RaiseModRemoved() => OnModRemoved?.Invoke();

        public void RaiseShownChanged() => OnShownChanged?.Invoke();

        public void RaiseTooltipVariablesUpdated() => OnTooltipVariablesUpdated?.Invoke();
    }
}
