using System;

namespace Gameplay.CompositeWeapons
{
    public partial class RayProjectile
    {
        public bool _firingFollowed;
        public bool _isFiring;
        public Action _onFireStarted;
        public Action _onFireStopped;

        /// <summary>
        /// True from the ray's source starting to shoot until it stops.
        /// </summary>
        public bool IsFiring
        {
            get
            {
                FollowFiring();
                return _isFiring;
            }
        }

        /// <summary>
        /// Raised when the ray's source starts shooting.
        /// </summary>
        public event Action OnFireStarted
        {
            add
            {
                FollowFiring();
                _onFireStarted += value;
            }
            remove => _onFireStarted -= value;
        }

        /// <summary>
        /// Raised when the ray's source stops shooting.
        /// </summary>
        public event Action OnFireStopped
        {
            add
            {
                FollowFiring();
                _onFireStopped += value;
            }
            remove => _onFireStopped -= value;
        }

        /// <summary>
        /// Listens to OnRayActiveUpdate once, from the first time the firing state is asked for.
        /// </summary>
        public void FollowFiring()
        {
            if (_firingFollowed)
            {
                return;
            }

            _firingFollowed = true;
            OnRayActiveUpdate += OnFiringChanged;
        }

        public void OnFiringChanged(bool active)
        {
            _isFiring = active;
            if (active)
            {
                _onFireStarted?.Invoke();
            }
            else
            {
                _onFireStopped?.Invoke();
            }
        }
    }
}
