using UnityEngine.Events;

namespace SYSALIN.Ship.Shield
{
    /// <summary>
    /// The shield as the pilot's displays follow it: its charge, and engine events raised from
    /// its own change and state events.
    /// </summary>
    public partial class ShieldDamagable
    {
        private UnityEvent _onShieldDestroyed;
        private UnityEvent<ShieldDamagable> _onShieldUpdated;
        private UnityEvent<bool> _onShieldToggled;

        /// <summary>
        /// The shield's hit points now, and at most.
        /// </summary>
        public float Current => HitPoints;
        public float Max => MaxHitPointsValue;

        /// <summary>
        /// Raised when the shield collapses.
        /// </summary>
        public UnityEvent onShieldDestroyed
        {
            get
            {
                if (_onShieldDestroyed == null)
                {
                    _onShieldDestroyed = new UnityEvent();
                    ShieldStateChanged += active =>
                    {
                        if (!active)
                        {
                            _onShieldDestroyed.Invoke();
                        }
                    };
                }
                return _onShieldDestroyed;
            }
        }

        /// <summary>
        /// Raised with the shield whenever its values change.
        /// </summary>
        public UnityEvent<ShieldDamagable> onShieldUpdated
        {
            get
            {
                if (_onShieldUpdated == null)
                {
                    _onShieldUpdated = new UnityEvent<ShieldDamagable>();
                    ShieldChanged += () => _onShieldUpdated.Invoke(this);
                }
                return _onShieldUpdated;
            }
        }

        /// <summary>
        /// Raised with true when the shield comes back up and false when it collapses.
        /// </summary>
        public UnityEvent<bool> onShieldToggled
        {
            get
            {
                if (_onShieldToggled == null)
                {
                    _onShieldToggled = new UnityEvent<bool>();
                    ShieldStateChanged += active => _onShieldToggled.Invoke(active);
                }
                return _onShieldToggled;
            }
        }
    }
}
