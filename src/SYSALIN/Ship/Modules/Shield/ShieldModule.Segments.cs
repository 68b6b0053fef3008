using System.Collections.Generic;
using SYSALIN.Ship.Shield;
using UnityEngine;
using UnityEngine.Events;

namespace SYSALIN.Ship.Modules.Shield
{
    public partial class ShieldModule
    {
        private readonly List<ShieldDamagable> _shieldSegments = new List<ShieldDamagable>();
        private UnityEvent _onShieldDirectionChangedEvent;

        /// <summary>
        /// The shield segments of the module's ship; gathered again while the list is empty.
        /// </summary>
        public List<ShieldDamagable> GetShieldSegments
        {
            get
            {
                if (_shieldSegments.Count == 0)
                {
                    FilterAllShieldDamagable();
                }
                return _shieldSegments;
            }
        }

        /// <summary>
        /// Keeps, of all the shield segments, those on this module's ship.
        /// </summary>
        public void FilterAllShieldDamagable()
        {
            _shieldSegments.Clear();
            Transform root = Ship != null ? Ship.transform : transform.root;
            _shieldSegments.AddRange(root.GetComponentsInChildren<ShieldDamagable>(true));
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
