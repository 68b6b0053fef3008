using System.Collections.Generic;
using System.Linq;
using SYSALIN.Ship.Shield;
using UnityEngine;
using UnityEngine.Events;

namespace SYSALIN.Ship.Modules.Shield
{
    public partial class ShieldModule
    {
        private readonly List<ShieldDamagable> _shieldSegments = new List<ShieldDamagable>();
        private UnityEvent _onShieldDirectionChangedEvent;
        private ShieldEmitter _shieldEmitter;
        private bool _filteringSegments;

        public ShieldEmitter ShieldEmitter => _shieldEmitter ??= new ShieldEmitter(this);

        /// <summary>
        /// The shield segments of the module's ship; gathered again while the list is empty.
        /// </summary>
        public List<ShieldDamagable> GetShieldSegments
        {
            get
            {
                if (_shieldSegments.Count == 0 && !_filteringSegments)
                {
                    FilterAllShieldDamagable();
                }
                return _shieldSegments;
            }
        }

        /// <summary>
        /// Whether a booster battery is mounted and feeding the shield.
        /// </summary>
        [System.NonSerialized]
        public bool IsBoosterBatteryOn;

        /// <summary>
        /// How full the module's shield segments are together (0 to 1); 0 without segments.
        /// </summary>
        public float ShieldChargePercentage
        {
            get
            {
                float max = shields.Sum(segment => segment.Max);
                return max > 0f ? shields.Sum(segment => segment.Current) / max : 0f;
            }
        }

        /// <summary>
        /// The module's shields: its segments.
        /// </summary>
        public List<ShieldDamagable> shields => GetShieldSegments;

        /// <summary>
        /// The most shield the module's segments hold together.
        /// </summary>
        public float GetTotalShield() => shields.Sum(segment => segment.Max);

        /// <summary>
        /// Keeps, of all the shield segments, those on this module's ship; the emitter tells its
        /// listeners when they differ from before.
        /// </summary>
        public void FilterAllShieldDamagable()
        {
            if (_filteringSegments)
            {
                return;
            }
            _filteringSegments = true;
            try
            {
                var previous = new List<ShieldDamagable>(_shieldSegments);
                _shieldSegments.Clear();
                Transform root = Ship != null ? Ship.transform : transform.root;
                _shieldSegments.AddRange(root.GetComponentsInChildren<ShieldDamagable>(true));
                if (!previous.SequenceEqual(_shieldSegments))
                {
                    ShieldEmitter.NotifySegmentsChanged(_shieldSegments.Count);
                }
            }
            finally
            {
                _filteringSegments = false;
            }
        }

        /// <summary>
        /// Raised each time one of the direction switches changes.
        /// </summary>
        public UnityEvent OnShieldDirectionChangedEvent
        {
            get
            {
                if (_onShieldDirectionChangedEvent == null)
                {
                    var unityEvent = new UnityEvent();
                    _onShieldDirectionChangedEvent = unityEvent;
                    IsClockwise.OnChange += _ => unityEvent.Invoke();
                    IsForward.OnChange += _ => unityEvent.Invoke();
                    IsCounterClockwise.OnChange += _ => unityEvent.Invoke();
                }
                return _onShieldDirectionChangedEvent;
            }
        }
    }
}
